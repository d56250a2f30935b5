/*
 * Provides one lazily created instance per type argument T, made on the first read of sData; a
 * subclass using the same T shares it.
 */
namespace Pelvevan.Hall.EventDispatchSync
{
    public abstract class SharedValue<T> where T : new()
    {
        private static T t;
     
        protected SharedValue()
        {
        }
        #region 非线程安全
        public static T sData
        {
            get
            {
                if (t == null)
                    t = new T();          
                return t;
            }
        }
        #endregion
    }
}
