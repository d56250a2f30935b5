/*
 * Runs one string-keyed state machine whose states are logic blocks, all through static members.
 * Goto switches the current block, and Parameter is cleared each time the block really changes. If
 * the block being left still holds cached data, it is remembered. OnUpdate then keeps updating it
 * while its clearing flag is set. Each block may own a cache center: it updates the cache every
 * tick and starts an asynchronous clear when the block ends.
 */
using LitJson;
using UnityEngine;

namespace PrireLor.Common
{
    public class LogicBlockMgr
    {
        static StateMachine<string> _stateMachine = new StateMachine<string>() ;
        static object _parameter = null;

        static LogicBlockBase LastCloseBlock = null;
        public LogicBlockMgr()
        {}

        public static LogicBlockBase CurBlock
        {
            get { return (LogicBlockBase)_stateMachine.CurState; }
        }

        public static void AddState(LogicBlockBase state)
        {
            _stateMachine.AddState(state);
        }

        public static LogicBlockBase Goto(string name)
        {
            // Asking for the block that is already current returns it without a state change, and
            // Parameter keeps its value.
            LogicBlockBase oldstate = (LogicBlockBase)_stateMachine.CurState;
                //先判断是否已经是当前状态了
            if(oldstate !=null && oldstate.Id == name) {
                return oldstate;
            }
            //是否保存缓存
            if(oldstate!=null && oldstate.HaveCache) {
                // Only one leaving block is remembered; leaving another cached block later
                // replaces this reference.
                LastCloseBlock = oldstate;
            }
            _stateMachine.GoState(name);
            // This runs after GoState, so a Parameter value set before calling Goto is discarded;
            // set it after Goto returns.
            _parameter = null;
            return (LogicBlockBase)_stateMachine.CurState;           
        }

        public static object Parameter
        {
            get { return _parameter; }
            set { _parameter = value; }
        }
        public static void OnUpdate()
        {
            _stateMachine.OnUpdate();
            // The remembered block keeps being updated until clearing turns false, and is then
            // dropped on the following tick.
            if(LastCloseBlock!=null) {
                if(LastCloseBlock.clearing) 
                    LastCloseBlock.OnUpdate();
                else 
                    LastCloseBlock = null;
            }
        }
    }


    public class LogicBlockBase : StateBase<string> //StateMachine系统实现的状态扩展
    {
        protected CacheCenter cc ;
        public bool clearing = false;
        public LogicBlockBase(string id) : base(id)
        {}
        public T GetRes<T>(string key) where T :CacheBase
        {
            // Without a cache center every key yields null; a stored object that is not a T throws
            // InvalidCastException.
            if(cc == null) return null;
            return (T)cc.Get(key);
        }
        public bool HaveCache
        {
            get{
                if(cc==null) return false;
                return cc.HaveData;
            }
        }
        public override void OnUpdate()
        {
            base.OnUpdate();
            if(cc!=null)
                cc.OnUpdate();
        }
        public override void OnEnd()
        {
            base.OnEnd();
            if(cc!=null) {
                // This stays true until Clear invokes its completion callback, and
                // LogicBlockMgr.OnUpdate polls it to decide how long to keep updating the block.
                clearing = true;
                cc.Clear(()=>{
                    clearing = false;
                });
            }
        }
    }
}
