// A short tour of the Dratetix framework: an animation, an event and an object cache.
using System;
using Dratetix.Framework.Animation;
using Dratetix.Framework.Core;

namespace Dratetix.Framework.Example
{
    class Bullet : ICachable
    {
        public bool Active { get; private set; }

        public void activate() => Active = true;

        public void prepareForCaching() => Active = false;
    }

    static class Program
    {
        static void Main()
        {
            // a value eased from 0 to 100 over one second, ten ticks
            var fade = new ParamAnimation<float>(0f, 100f, 1f, new PowerFloatAnimator(2f));
            while (!fade.Completed)
                Console.WriteLine("t={0:0.0} value={1:0.0}", fade.Time + 0.1f, fade.progress(0.1f));

            // an event registered and triggered
            var events = new EventManager();
            events.initialize(4, 4);
            events.register(1, e => Console.WriteLine("event {0} from {1}, iv={2}", e.id, e.sender, e.data.iv));
            var ev = events.create(1);
            ev.sender = "example";
            ev.data.iv = 42;
            events.trigger(ev);
            events.release(ref ev);

            // an object fetched from the cache and pushed back
            var cache = new ObjectCache(() => new Bullet(), 2);
            cache.initialize(1);
            var bullet = cache.fetch();
            bullet.activate();
            Console.WriteLine("fetched, active={0}", bullet.Active);
            cache.pushBack(bullet);
            Console.WriteLine("pushed back, active={0}, fetched again: {1}", bullet.Active, ReferenceEquals(bullet, cache.fetch()));
        }
    }
}
