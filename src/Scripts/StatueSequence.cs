/*
 * Plays the statue memory. flashBack shows the object and starts its animation, and the first
 * entry into its trigger collider sends MemoryBegin. Thirty seconds later, Update sends MemoryEnd
 * once and stops the sound.
 */
using UnityEngine;
using Dratetix.Framework.Animation;

namespace Jam.Jukai {
    public class StatueSequence : MemorySequence {
        public AudioSource snd;
        public Animator anim;

        private bool inFlashBack = false;
        private bool canFlashBack = true;

        private float _flashBackTicks = 0f;

        public override void flashBack() {
            gameObject.SetActive(true);
            anim.Play("PointUpward");
        }

        void OnTriggerEnter(Collider other) {
            // The latch means later collider entries send nothing.
            if (inFlashBack) return;
            this.inFlashBack = true;
            GameApp.Instance.Events.trigger(SessionEvent.MemoryBegin, this);
        }

        void Update() {
            if (canFlashBack && inFlashBack) {
                _flashBackTicks += Time.deltaTime;
                if (_flashBackTicks >= 30f) {
                    // Cleared so MemoryEnd is sent only once.
                    canFlashBack = false;
                    GameApp.Instance.Events.trigger(SessionEvent.MemoryEnd, this);
                    snd.Stop();
                }
            }
        }
    }
}
