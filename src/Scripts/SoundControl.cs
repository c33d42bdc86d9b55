/*
 * Keeps one looping track playing at a time and resumes each track where it last stopped. When a
 * camera switch ends, the payload flag selects track 0 if set and track 1 otherwise. The statue
 * memory jumps to track 3.
 */
using UnityEngine;
using Dratetix.Framework.Core;
using Dratetix.Framework.Animation;

namespace Jam.Jukai {
    public sealed class SoundControl : MonoBehaviour {
        public AudioSource[] tracks;
        public float[] times;
        
        public int startIdx = 0;
        public int trackIdx = 0;

        private GameApp _app;
        private SiteLogic _logic;
        
        void Start() {
            // One saved position per track, starting at zero, so each track's first play starts
            // from the beginning.
            times = new float[tracks.Length];
            foreach (var audio in tracks) {
                audio.loop = true;
            }

            _app = GameApp.Instance;
            _logic = _app.GameLogic;
            _registerEvents();

            tracks[startIdx].Play();
        }

        void _registerEvents() {
             _app.Events.register(CameraEvent.SwitchEnd, _onCameraSwitchEnd);
             _app.Events.register(SessionEvent.MemoryTriggered, _onMemoryTriggered);
        }

        void _switchTo(int idx) {
            // Saves the outgoing position before stopping. The incoming track's saved time is
            // applied after Play, so leaving track 1 at 12.5 seconds and returning later resumes
            // at 12.5.
            times[trackIdx] = tracks[trackIdx].time;
            tracks[trackIdx].Stop();
            trackIdx = idx;
            tracks[trackIdx].Play();
            tracks[trackIdx].time = times[trackIdx];
        }

        void _onCameraSwitchEnd(GameEvent e) {
            if (e.data.bv) {
                if (trackIdx != 0) {
                    _switchTo(0);
                }
            }
            else {
                // Only track 0 moves to track 1, so while track 3 plays a switch into the past
                // keeps it playing.
                if (trackIdx == 0) {
                    _switchTo(1);
                }
            }
        }

        void _onMemoryTriggered(GameEvent e) {
             var mem = e.data.extra as MemorySpot;
             if (mem.memoryName == MemoryName.StatueScene) {
                _switchTo(3);
             }
        }
        
    }
}
