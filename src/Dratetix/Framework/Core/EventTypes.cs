/*
 * Declares the event contracts used across the game: a handler delegate, a payload struct, event
 * categories, a dispatcher keyed by integer ids, and pooling and caching interfaces. Callers
 * register handlers per id. To send an event they obtain a GameEvent from the pool, fill in its
 * data, trigger it, then release it.
 */
using System;

namespace Dratetix.Framework.Core
{
    public delegate void EventHandler(GameEvent e);

    /// <summary>
    /// 事件的数据部分，用来携带Payload。
    /// </summary>
    public struct EventData {
        /// <summary>
        /// In the scene scripts, ov and extra carry a memory's name and its spot, and bv is read
        /// when a camera switch ends to choose a music track.
        /// </summary>
        public object ov;
        public object extra;
        public int iv;
        public float fv1;
        public float fv2;
        public bool bv;
    }

    public enum EventCategory {
        GameLogic,                  // 世界逻辑的事件
        UI                          // ui用的事件
    }

    /// <summary>
    /// 事件是发送者向事件接受者提供信息或者要求其进行操作的一种方式。与直接调用其他对象的方法相比，使用事件具有更松散的耦
    /// 合度，系统的扩展性更强。使用事件模式还可以计划外地切入不同系统之间的逻辑，在不硬编码整个逻辑的情况下得到可扩展性
    /// </summary>
    public interface IDispatchEvents {
        /// <summary>
        /// 注册事件监听者
        /// </summary>
        void register(int id, EventHandler handler);

        /// <summary>
        /// 注销事件监听者
        /// </summary>
        void unregister(int id, EventHandler handler);

        /// <summary>
        /// 产生一个类型是id的事件，交由事件处理系统尽快派发。所以事实上该事件可能会在之后的时间里被触发。
        /// </summary>
        void trigger(GameEvent e);


        /// <summary>
        /// 一个没有状态的触发器
        /// </summary>
        void trigger(int id, object sender);
    }

    public interface ICachable {
        bool Active { get; }
        void activate();
        void prepareForCaching();
    }

    public interface IEventsPooling {
        GameEvent create(int id);
        void release(ref GameEvent e);
    }
}
