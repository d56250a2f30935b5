/*
 * Routes events through one static Dispatcher shared by the whole program, fixing the main event
 * id to 0 so callers key receivers by subID alone.
 */
namespace Pelvevan.Hall.EventDispatchSync
{

    using System;

    public static class EventDispatch
    {
        private static Dispatcher mDispatcher = new Dispatcher();

        public static Boolean RegisterReceiver<T>(string subID, Action<T> action)
        {
            return mDispatcher.RegisterReceiver<T>(0, subID, action);
        }

        public static void UnRegisterReceiver<T>(string subID, Action<T> action)
        {
            // Removal needs the same delegate that was registered.
            mDispatcher.UnRegisterReceiver<T>(0, subID, action);
        }

        public static void Dispatch<T>(string subID, T data)
        {
            mDispatcher.Dispatch<T>(0, subID, data);
        }
        /// <summary>
        /// Unlike the other calls, this takes the main event id explicitly.
        /// </summary>
        public static Type GetType(int varEventID, string subID)
        {
            return mDispatcher.GetType(varEventID, subID);
        }

        public static void Clear()
        {
            mDispatcher.Clear();
        }
    }


}
