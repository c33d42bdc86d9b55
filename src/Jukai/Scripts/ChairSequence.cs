/*
 * Memory scene that shows itself and plays the ShySitting animation state on flashback, and
 * reports the start and end of the memory through session events.
 */
using Dratetix.Framework.Core;
using UnityEngine;

namespace Jam.Jukai
{
    public class ChairSequence : MemorySequence
    {
        public Animator anim;

        public override void flashBack()
        {
            gameObject.SetActive(true);
            anim.Play("ShySitting");
        }

        private bool inFlashBack = false;
        private float _flashBackTicks = 0.0f;

        /// <summary>
        /// Any entering collider starts the sequence, and the flag makes later entries be ignored.
        /// </summary>
        private void OnTriggerEnter(Collider other)
        {
            if (inFlashBack) return;
            inFlashBack = true;
            GameApp.Instance.Events.trigger(SessionEvent.MemoryBegin, this);
        }

        private bool canFlashBack = true;

        private void Update()
        {
            if (canFlashBack && inFlashBack)
            {
                // Counting starts only after the first trigger entry, and the memory ends at six
                // seconds.
                _flashBackTicks += Time.deltaTime;
                if (_flashBackTicks >= 6f)
                {
                    canFlashBack = false;
                    GameApp.Instance.Events.trigger(SessionEvent.MemoryEnd, this);
                }
            }
        }
    }
}
