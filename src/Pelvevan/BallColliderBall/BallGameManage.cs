/*
 * Central hub for a ball match, which other classes reach through
 * FenraTra.Instance.DataCenter.Get<GameMainBall>(BallConst.key).ballGameManage. It keeps per-chair
 * inputs, pause state and ad objects. It lazily finds or builds its helpers: the scene, the data
 * asset, the effect, animator, prefs and audio managers, and a shuffled name list. Each getter
 * creates its object on first read and caches it. Unity's null check also treats destroyed objects
 * as null, so a destroyed helper is rebuilt on the next read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrireLor.AD;
using Pelvevan.Main;

namespace Pelvevan.BallColliderBall
{
	public class BallGameManage : MonoBehaviour
	{
		/// <summary>
		/// Input components keyed by an int id; ResetData empties this map.
		/// </summary>
		public Dictionary<int, BallInput> ballInputDict = new Dictionary<int, BallInput>();
		public bool isPause;
		public BallInput selfBallInput;
		public bool isDetectionGameOver;
		public ADRewardedVideo aDRewardedVideo;
		public ADInterstitialVideo aDInterstitialVideo;

		private BallGameScene _gameScene;
		private BallData _ballData;
		private BallEffectManage _effectManage;
		private BallAnimatorManage _animatorManage;
		private BallPlayerPrefsManage _playerPrefsManage;
		private BallAudioSourceManage _audioSourceManage;
		private List<string> _names;
		public DateTime gameStartTime;
		public DateTime adCoolingTime;
        public GameMainBall gameMainBall;
        /// <summary>
        /// Must run before ballData, audioSourceManage or CreateGameObj, because they load through
        /// gameMainBall.Assets.
        /// </summary>
        public void Init(GameMainBall gameMainBall)
        {
            this.gameMainBall = gameMainBall;
            aDRewardedVideo = FenraTra.Instance.ADMgr.CreatRewardedVideo();
            aDInterstitialVideo = FenraTra.Instance.ADMgr.CreatInterstitialVideo();
        }

        public void ResetData()
        {
            // Only the pause flag and the input map are reset; cached helpers, timers and ad
            // objects survive between rounds.
            isPause = false;
            ballInputDict.Clear();
        }
        #region 初始化数据
        public BallGameScene gameScene
        {
			get
			{
				if (_gameScene == null)
                {
					_gameScene = FindObjectOfType<BallGameScene>();
				}
				return _gameScene;
			}
		}

		public BallData ballData
		{
			get
			{
				if (_ballData == null)
				{
					_ballData = gameMainBall.Assets.Load<BallData>(BallConst.BallData).asset as BallData;
                    
                }
				return _ballData;
			}
		}

		public BallEffectManage effectManage
		{
			get
			{
				if (_effectManage == null)
				{
					GameObject gameObject = new GameObject("BallEffectManage");
					// The effect and animator managers are parented under the scene object, so the
					// gameScene lookup must succeed before either is first read.
					gameObject.transform.SetParent(gameScene.transform);
					_effectManage = gameObject.AddComponent<BallEffectManage>();
					_effectManage.Init();
				}

				return _effectManage;
			}
		}
		public BallAnimatorManage animatorManage
		{
			get
			{
				if (_animatorManage == null)
				{
					GameObject gameObject = new GameObject("BallAnimatorManage");
					gameObject.transform.SetParent(gameScene.transform);
					_animatorManage = gameObject.AddComponent<BallAnimatorManage>();
					_animatorManage.Init();

				}
				return _animatorManage;
			}
		}
		public BallPlayerPrefsManage playerPrefsManage
		{
			get
			{
				if (_playerPrefsManage == null)
				{
					GameObject gameObject = new GameObject("BallPlayerPrefsManage");
					// Unlike the effect and animator managers, this one is not initialised here;
					// BallPlayerPrefsManage.Init must be called separately to seed first-run data.
					_playerPrefsManage= gameObject.AddComponent<BallPlayerPrefsManage>();
					_playerPrefsManage.transform.SetParent(transform);

				}
				return _playerPrefsManage;
			}
		}

		public BallAudioSourceManage audioSourceManage
		{
			get
			{
				if (_audioSourceManage == null)
				{
					// Instantiated from a prefab through CreateGameObj and parented to this
					// object, so the prefab must carry a BallAudioSourceManage component.
					_audioSourceManage =CreateGameObj(BallConst.AudioSourceManage,transform.gameObject).GetComponent<BallAudioSourceManage>();
				}
				return _audioSourceManage;
			}
		}

		public List<string> names
		{
			get
			{
				if (_names == null)
				{
					_names = new List<string>();
					TextAsset textAsset = Resources.Load("names") as TextAsset;
					string[] array = textAsset.text.Split(',');
					foreach (string name in array)
					{
						// Each name is inserted at a random index below the current count, which
						// mixes the file's order; the first insert lands at index 0 because the
						// list is still empty.
						_names.Insert(UnityEngine.Random.Range(0, _names.Count), name);
					}
				}
				return _names;
			}
		}
		#endregion 初始化数据

		public GameObject CreateGameObj(string path,GameObject parent=null)
        {
			GameObject effectGameObj = gameMainBall.Assets.Load<GameObject>(path).asset as GameObject;
			if(parent ==null)
            {
				return UnityEngine.Object.Instantiate<GameObject>(effectGameObj);
            }
            else
            {
				return UnityEngine.Object.Instantiate<GameObject>(effectGameObj, parent.transform);
			}
        }
    }
}
