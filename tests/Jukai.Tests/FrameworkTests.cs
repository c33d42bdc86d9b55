using Dratetix.Framework.Animation;
using Dratetix.Framework.Core;
using UnityEngine;
using Xunit;

namespace Jukai.Tests
{
    public class ParamAnimationTests
    {
        [Fact]
        public void progressMovesFromStartToEndAndBack()
        {
            var anim = new ParamAnimation<float>(0f, 10f, 2f, new LinearFloatAnimator());
            Assert.Equal(2.5f, anim.progress(0.5f));
            Assert.False(anim.Completed);
            Assert.Equal(10f, anim.progress(5f));
            Assert.True(anim.Completed);

            anim.switchEndPoints();
            anim.reset();
            Assert.Equal(7.5f, anim.progress(0.5f));
            Assert.Equal(5f, anim.setTime(1f));
            Assert.Equal(0f, anim.setPercent(1f));
        }

        [Fact]
        public void eachAnimatorShapesTheValue()
        {
            Assert.Equal(2.5f, at(new PowerFloatAnimator(2f), 0f, 10f, 0.5f));
            Assert.Equal(7.5f, at(new InvPowerFloatAnimator(2f), 0f, 10f, 0.5f));
            Assert.Equal(10f, at(new PeakFloatAnimator(), 0f, 10f, 0.5f));
            Assert.Equal(5f, at(new PeakFloatAnimator(), 0f, 10f, 0.75f));
            Assert.Equal(new Vector3(1, 2, 3), at(new ZigZagVector3Animator(), new Vector3(2, 4, 6), Vector3.one, 0.125f));
            Assert.Equal(new Vector3(1, 1, 1), at(new ZigZagVector3Animator(), new Vector3(2, 4, 6), new Vector3(2, 2, 2), 0.875f));
            Assert.True(at(new ZigZagBooleanAnimator(), false, true, 0.5f));
            Assert.False(at(new ZigZagBooleanAnimator(), false, true, 0.8f));
            Assert.Equal("from", at(new FlipStringAnimator(), "from", "to", 0.99f));
            Assert.Equal("to", at(new FlipStringAnimator(), "from", "to", 1f));
        }

        [Fact]
        public void loopingWrapsAndPlainAnimationClamps()
        {
            var loop = new ParamAnimation<float>(0f, 10f, 1f, new LinearFloatAnimator()) { Looping = true };
            Assert.Equal(7.5f, loop.progress(0.75f));
            Assert.Equal(10f, loop.progress(0.5f));
            Assert.Equal(0.25f, loop.Time, 4);
            Assert.Equal(0f, loop.progress(-0.5f));
            Assert.Equal(0.75f, loop.Time, 4);

            var plain = new ParamAnimation<float>(0f, 10f, 1f, new LinearFloatAnimator());
            Assert.Equal(0f, plain.progress(-1f));
            Assert.Equal(0f, plain.setTime(-3f));
            Assert.Equal(10f, plain.setPercent(2f));
        }

        private static T at<T>(IAnimator<T> animator, T from, T to, float percent)
        {
            return new ParamAnimation<T>(from, to, 1f, animator).setPercent(percent);
        }
    }

    public class EventManagerTests
    {
        [Fact]
        public void triggerReachesEveryRegisteredHandler()
        {
            var events = new EventManager();
            events.initialize(2, 2);
            int first = 0, second = 0;
            EventHandler one = e => first += e.data.iv;
            events.register(7, one);
            GameEvent got = null;
            events.register(7, e => { got = e; second += e.sender == this ? 1 : 0; });

            var ev = events.create(7);
            ev.sender = this;
            ev.data.iv = 5;
            events.trigger(ev);
            Assert.Equal((5, 1), (first, second));

            events.unregister(7, one);
            events.trigger(7, this);
            Assert.Equal((5, 2), (first, second));
            Assert.Same(got, events.create(8));
        }

        [Fact]
        public void unregisteringTheLastHandlerSilencesTheId()
        {
            var events = new EventManager();
            int calls = 0;
            EventHandler handler = e => calls++;
            events.register(3, handler);
            events.unregister(3, handler);
            events.trigger(3, this);
            Assert.Equal(0, calls);
        }

        [Fact]
        public void releasedEventIsReusedOnceAndPoolGrowsWhenEmpty()
        {
            var events = new EventManager();
            events.initialize(1, 1);
            var first = events.create(1);
            var kept = first;
            var again = first;
            events.release(ref first);
            Assert.Null(first);
            Assert.False(kept.inUse);
            events.release(ref again);

            Assert.Same(kept, events.create(2));
            var grown = events.create(3);
            Assert.NotSame(kept, grown);
            Assert.True(grown.inUse);
            Assert.Equal(3, grown.id);
        }
    }

    public class ObjectCacheTests
    {
        private sealed class Pooled : ICachable
        {
            public bool Active { get; private set; }

            public void activate() => Active = true;

            public void prepareForCaching() => Active = false;
        }

        [Fact]
        public void fetchedObjectComesBackAfterPushBack()
        {
            int made = 0;
            var cache = new ObjectCache(() => { made++; return new Pooled(); }, 3);
            cache.initialize(1);
            var obj = cache.fetch();
            obj.activate();
            cache.pushBack(obj);
            Assert.False(obj.Active);
            Assert.Same(obj, cache.fetch());
            Assert.Equal(1, made);

            cache.expand(4);
            Assert.Equal(5, made);
        }

        [Fact]
        public void fetchBeforeInitializeGivesNothingAndEmptyCacheGrowsByStep()
        {
            int made = 0;
            var cache = new ObjectCache(() => { made++; return new Pooled(); }, 3);
            Assert.Null(cache.fetch());
            cache.expand(2);
            Assert.Equal(0, made);

            cache.initialize(1);
            cache.fetch();
            cache.fetch();
            Assert.Equal(4, made);
        }

        [Fact]
        public void resetPutsOnlyActiveObjectsBack()
        {
            var cache = new ObjectCache(() => new Pooled(), 1);
            cache.initialize(2);
            var active = cache.fetch();
            active.activate();
            var idle = cache.fetch();
            cache.reset();

            Assert.False(active.Active);
            Assert.Same(active, cache.fetch());
            Assert.NotSame(idle, cache.fetch());
        }
    }
}
