/*
 * Singleton holder for shared services. On Awake it builds the event manager with 50 pooled events
 * that grows by 10, and it stores the site logic passed to hookSiteLogic so other components can
 * read it.
 */
using Dratetix.Framework.Core;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Jam.Jukai
{
    /** Singleton game director. */
    public sealed class GameApp : MonoBehaviour
    {
        private const string _objName = "GameApp";
        private bool _initialized = false;

        private EventManager _eventMngr;
        public EventManager Events => _eventMngr;

        private SiteLogic _gameLogic;
        public SiteLogic GameLogic => _gameLogic;

        private int _platformId;

        public void initialize()
        {
            // Guarded so that repeated calls keep the existing event pool.
            if (!this._initialized)
            {
                _eventMngr = new EventManager();
                _eventMngr.initialize(50, 10);

                this._initialized = true;
            }
        }

        public void hookSiteLogic(SiteLogic instance)
        {
            _gameLogic = instance;
        }

        void Awake()
        {
            this.initialize();
        }

        public static GameApp Instance
        {
            get
            {
                // Reuses an instance already in the scene; otherwise it creates one on a new
                // object kept across scene loads, where AddComponent runs Awake so Events is
                // ready.
                if (_instance == null)
                {
                    _instance = FindObjectOfType(typeof(GameApp)) as GameApp;

                    if (_instance == null)
                    {
                        _instance = new GameObject(_objName).AddComponent<GameApp>();
                        DontDestroyOnLoad(_instance.gameObject);
                    }
                }

                return _instance;
            }
        }

        private static GameApp _instance;
    }
}
