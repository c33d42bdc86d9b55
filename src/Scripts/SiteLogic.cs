/*
 * Runs one scene as a story state machine. Update advances the timed fades of the intro texts and
 * the black mask through StoryStage values. The handlers registered at start move the story into
 * the running, flashback and post-flashback stages. The state field is set to Switching by every
 * switch call and is settled from inPresent only when a camera-switch-end event arrives. A switch
 * into the past checks for a nearby memory spot and broadcasts a MemoryTriggered event, which both
 * this class and the sound controller consume.
 */
using UnityEngine;
using Dratetix.Framework.Core;
using Dratetix.Framework.Animation;

namespace Jam.Jukai {
    public enum SiteState {
        Past,
        Switching,
        Present
    }

    public enum StoryStage {
        SwitchIntro,
        PreLineAFadeIn,
        LineAFadeIn,
        LineA,
        LineAFadeOut,
        WalkIntroFadeIn,
        WalkIntro,
        PickIntro,
        Running,
        FlashBack,
        PostFlashBackMask,
		EndFlashBack
    }

    public enum MemoryName {
        CanScene,
        ChairScene,
        StatueScene,
        FinalScene
    }

    /// <summary>
    /// Handlers are registered by id alone, so these ids must stay distinct from each other.
    /// </summary>
    public struct CameraEvent {
        public const int SwitchBegin = 1101;
        public const int SwitchEnd = 1102;
    }

    public struct SessionEvent {
        public const int FirstWalkInput = 1201;
        public const int VisionBegin = 1202;
        public const int VisionEnd = 1203;
        public const int MemoryTriggered = 1204;
        public const int MemoryBegin = 1205;
        public const int MemoryEnd = 1206;
    }

    public sealed class SiteLogic : MonoBehaviour {
        public Blur blurEffect;
        public AudioSource snd;
        public Camera currentCam;

		public GameObject airAtkObj;
        public GUITexture blackMask;
        public GUIText titleLabel;
        public GUIText switchIntroText;
        public GUIText[] lineATexts;
        public GUIText[] walkIntroTexts;
        
        public CameraSwitch switcher;
        public Character character;
        public Clickable[] targetList;
        public MemorySpot[] memorySpots;

        public SiteState state;
        public StoryStage stage;

        public int level;
        private GameApp _app;
        
        private ParamAnimation<Color> _fadeColorAnim;
        private ParamAnimation<Color> _maskAnim;
        private bool _initialized;
        private bool _firstVisionEnd;
        
        /// <summary>
        /// Every switch method flips this together with the camera change, and _onCameraSwitchEnd
        /// reads it to decide the settled state.
        /// </summary>
        public bool inPresent = true;
        public float pickThreshold = 2f;
        public float matchThreshold = 0.5f;
        public float triggerDist = 0.5f;

        /// <summary>
        /// Seconds the view may stay in the past while Running before Update forces a switch back.
        /// </summary>
        public float visionTime = 3f;

        private Color _whiteClear = new Color(1, 1, 1, 0);
        private float _ticks;
        private float _visionTicks;

        public bool ShouldDropFirst {
            get {
                return character.HoldingItem;
            }
        }

        /// <summary>
        /// Works only from the present and only when the switcher allows it. The memory check uses
        /// the character's position at the moment the switch starts, and the vision timer restarts.
        /// </summary>
        public void changeTime() {
            if (switcher.CanSwitch && inPresent) {
                currentCam = switcher.switchCamera (inPresent);
                inPresent = !inPresent;
                state = SiteState.Switching;
                checkMemorySpot (character.transform.position);
                _visionTicks = 0f;
            }
        }

        /// <summary>
        /// Reverses only from the past. It leaves _visionTicks alone, because changeTime zeroes it
        /// on the next trip.
        /// </summary>
        public void endVision() {
            if (!inPresent) {
                currentCam = switcher.switchCamera (inPresent);
                inPresent = !inPresent;
                state = SiteState.Switching;
            }
        }

        /// <summary>
        /// Flips without checking CanSwitch, unlike changeTime.
        /// </summary>
        public void firstTimeChange() {
            currentCam = switcher.firstSwitch(2.5f);
            inPresent = !inPresent;
            state = SiteState.Switching;
        }

        /// <summary>
        /// Setting the flag makes later vision timeouts in Running call endVision instead of this
        /// method.
        /// </summary>
        public void firstVisionEnd() {
            _firstVisionEnd = true;
            currentCam = switcher.secondSwitch (2.5f);
            inPresent = !inPresent;
            state = SiteState.Switching;
            _visionTicks = 0f;
        }

        /// <summary>
        /// Picks up an item only when it is both pickable and close enough; every other case just
        /// logs.
        /// </summary>
        public void handleClicking(Clickable item, bool closeEnough) {
            if (item.pickable) {
                if (closeEnough) {
                    character.pickUp (item);
                } else {
                    Debug.Log ("too far!");
                }
            } else {
                Debug.Log ("can't pick up " + item.id);
            }
        }

        public void handleDropping() {
            character.dropItem ();
        }

        /// <summary>
        /// Every target within matchThreshold that waits for this item's id is hidden together with
        /// the item. With a threshold of 0.5, a target 0.4 units away matches and one 0.6 units
        /// away does not. The loop does not stop after a match.
        /// </summary>
        public void checkInPosition(Clickable item) {
            for (int i = 0; i < targetList.Length; ++i) {
                var target = targetList[i];
                if ((target.transform.position - item.transform.position).magnitude <= matchThreshold) {
                    if (target.waitingForId == item.id) {
                        target.gameObject.SetActive(false);
                        item.gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Each spot uses its own triggerDist, not the class field triggerDist.
        /// </summary>
        public void checkMemorySpot(Vector3 pos) {
            for (int i = 0; i < memorySpots.Length; ++i) {
                if (Vector3.Distance (memorySpots [i].transform.position, pos) <= memorySpots [i].triggerDist) {
                    var mem = memorySpots [i];

                    Debug.Log("triggered a memory");

                    // The pooled event carries the memory name in ov and the spot itself in extra,
                    // which _onMemoryTriggered casts back.
                    var e = _app.Events.create(SessionEvent.MemoryTriggered);
                    e.sender = this;
                    e.data.ov = mem.memoryName;
                    e.data.extra = mem;
                    _app.Events.trigger(e);
                    _app.Events.release(ref e);

                    // At most one memory spot fires per call, the first one in array order.
                    break;
                }
            }
        }

        void Start() {
            _initialize();
        }

        /// <summary>
        /// Only timed stages have a case here. Stages such as SwitchIntro, WalkIntro and FlashBack
        /// wait for an event handler to move them on.
        /// </summary>
        void Update() {
            switch (stage) {
            case StoryStage.PreLineAFadeIn: {
                _ticks += Time.deltaTime;
                // _ticks was zeroed by _onCameraSwitchEnd on entry, so this is a half-second pause
                // after the first switch.
                if (_ticks >= 0.5f) {
                    titleLabel.gameObject.SetActive(false);
                    switchIntroText.gameObject.SetActive(false);
                    // The LineA texts start as transparent white and fade to opaque over 0.5
                    // seconds.
                    _fadeColorAnim.reset(_whiteClear, Color.white, 0.5f);

                    foreach (var text in lineATexts) {
                        text.gameObject.SetActive(true);
                        text.color = _whiteClear;
                    }
                    stage = StoryStage.LineAFadeIn;
                }
                break;
            }
            case StoryStage.LineAFadeIn: {
                _fadeColorAnim.progress(Time.deltaTime);
                foreach (var text in lineATexts)
                    text.color = _fadeColorAnim.CurrentValue;
                if (_fadeColorAnim.Completed) {
                    // Zeroed so LineA counts its 5 seconds from the end of the fade.
                    _ticks = 0f;
                    stage = StoryStage.LineA;
                }
                break;
            }
            case StoryStage.LineA: {
                _ticks += Time.deltaTime;
                if (_ticks >= 5f) {
                    stage = StoryStage.LineAFadeOut;
                    _fadeColorAnim.reset(Color.white, _whiteClear, 0.5f);
                    // Both fades last 0.5 seconds, but the stage advances on the mask's
                    // completion.
                    _maskAnim.reset(Color.black, Color.clear, 0.5f);
                }
                break;
            }
            case StoryStage.LineAFadeOut: {
                _fadeColorAnim.progress(Time.deltaTime);
                foreach (var text in lineATexts)
                    text.color = _fadeColorAnim.CurrentValue;
                // progress returns the new value, so it is assigned directly.
                blackMask.color = _maskAnim.progress(Time.deltaTime);
                if (_maskAnim.Completed) {
                    stage = StoryStage.WalkIntroFadeIn;
                    // Re-targeted so the walk texts fade in from clear.
                    _fadeColorAnim.reset(_whiteClear, Color.white, 0.5f);
                }
                break;
            }
            case StoryStage.WalkIntroFadeIn: {
                _fadeColorAnim.progress(Time.deltaTime);
                foreach (var text in walkIntroTexts) {
                    text.color = _fadeColorAnim.CurrentValue;
                }
                if (_fadeColorAnim.Completed) {
                    stage = StoryStage.WalkIntro;
                }
                break;
            }
            // Time accumulates only once state has settled to Past. With visionTime 3, the switch
            // back starts on the first frame where the total reaches 3. After that, state becomes
            // Switching, so the timeout cannot repeat. VisionEnd is sent as the switch begins, not
            // when it ends.
            case StoryStage.Running: {
                if (state == SiteState.Past) {
                    _visionTicks += Time.deltaTime;
                    if (_visionTicks >= visionTime) {
                        if (!_firstVisionEnd) {
                            firstVisionEnd();
                        } else {
                            endVision();
                        }
                        _app.Events.trigger(SessionEvent.VisionEnd, this);
                    }
                }
                break;
            }
            // After a memory ends, the mask fades to black. Only then does the view return to the
            // present and the story resume Running.
            case StoryStage.PostFlashBackMask: {
                blackMask.color = _maskAnim.progress(Time.deltaTime);
                if (_maskAnim.Completed) {
                    endVision();
                    stage = StoryStage.Running;
                    _app.Events.trigger(SessionEvent.VisionEnd, this);
                }
                break;
            }
            }
        }

        /// <summary>
        /// The flag makes repeated calls do nothing. GameApp is hooked before the handlers are
        /// registered.
        /// </summary>
        void _initialize() {
            if (!_initialized) {
                _app = GameApp.Instance;
                _app.hookSiteLogic(this);
                _registerEvents();
                _initAnimations();

                state = SiteState.Present;
                // The first SwitchEnd event moves the story from this stage to PreLineAFadeIn.
                stage = StoryStage.SwitchIntro;
                currentCam = switcher.presentCam;
                _initialized = true;
            }
        }

        void _registerEvents() {
            _app.Events.register(CameraEvent.SwitchEnd, _onCameraSwitchEnd);
            _app.Events.register(SessionEvent.FirstWalkInput, _onFirstWalkInput);
            _app.Events.register(SessionEvent.MemoryTriggered, _onMemoryTriggered);
            _app.Events.register(SessionEvent.MemoryBegin, _onMemoryBegin);
            _app.Events.register(SessionEvent.MemoryEnd, _onMemoryEnd);
        }

        void _initAnimations() {
            _fadeColorAnim = new ParamAnimation<Color>(Color.white, Color.clear, 1f, new LinearColorAnimator());
            // A black-to-black animation keeps the mask black until a stage resets it.
            _maskAnim = new ParamAnimation<Color>(Color.black, Color.black, 0.5f, new LinearColorAnimator());
        }

        void _onCameraSwitchEnd(GameEvent e) {
            switch (stage) {
                case StoryStage.SwitchIntro: {
                    stage = StoryStage.PreLineAFadeIn;
                    _ticks = 0f;
                    break;
                }
                default: {
                    break;
                }
            }


            // On reaching the present, viewed memory sequences are hidden. Once spots 0 and 1 are
            // both viewed, spot 2 is turned on, so memorySpots needs at least three entries.
            state = inPresent ? SiteState.Present : SiteState.Past;
            if (state == SiteState.Present) {
                for (int i = 0; i < memorySpots.Length; ++i) {
                    if (memorySpots[i].viewed) {
                        memorySpots[i].sequence.gameObject.SetActive(false);
                    }
                }

                if (memorySpots[0].viewed && memorySpots[1].viewed) {
                    memorySpots[2].turnOn();
                }

                // clear the overlay
                blackMask.color = Color.clear;
            }
        }


        /// <summary>
        /// Runs whatever the current stage is: it hides the walk texts, enters Running and restarts
        /// the vision timer.
        /// </summary>
        void _onFirstWalkInput(GameEvent e) {
                stage = StoryStage.Running;

                foreach (var text in walkIntroTexts) {
                    text.gameObject.SetActive(false);
                }
                _visionTicks = 0f;
        }

        /// <summary>
        /// Only a spot that is turned on and not yet triggered counts. Each such trigger raises
        /// level and shrinks the blur: level 1 gives 2.0, level 2 gives 1.33, and level 3 gives
        /// 1.0.
        /// </summary>
        void _onMemoryTriggered(GameEvent e) {
            if (e.data.extra != null) {
                var mem = e.data.extra as MemorySpot;
                if (mem.turnedOn && (!mem.triggered)) {
                    level += 1;
                    this.blurEffect.blurSize = 4.0f / (this.level + 1.0f);
                    mem.trigger();
                    stage = StoryStage.FlashBack;
                }
            }
        }

        void _onMemoryBegin(GameEvent e) {
            var mem = e.sender as MemorySequence;
            if (mem.memoryName == MemoryName.StatueScene) {
				airAtkObj.SetActive(true);
				snd.Play();
				// The time is set after Play, so the sound starts from 13 seconds in.
				snd.time = 13f;
            }
        }

        /// <summary>
        /// The mask fades from clear to black over 0.5 seconds. Every spot sharing the sequence's
        /// name is marked viewed, which _onCameraSwitchEnd later uses to hide it.
        /// </summary>
        void _onMemoryEnd(GameEvent e) {
            stage = StoryStage.PostFlashBackMask;
            _maskAnim.reset(Color.clear, Color.black, 0.5f);

            var mem = e.sender as MemorySequence;
            for (int i = 0; i < memorySpots.Length; ++i) {
                if (memorySpots[i].memoryName == mem.memoryName) {
                    memorySpots[i].viewed = true;
                }
            }
        }
    }
}
