/*
 * Holds inspector-assigned clips for sound effects and for hall and game music, and keeps a
 * growing pool of AudioSource components on its own GameObject. An idle source is the first one
 * not playing; when all are busy, a new one is added and kept for reuse. StopAudio halts every
 * playing source in the pool.
 */
using System.Collections.Generic;
using Pelvevan.Main;
using UnityEngine;

namespace Pelvevan.BallColliderBall
{
    public class BallAudioSourceManage : MonoBehaviour
    {

        public enum AudioBgmEnum
        {
            hall,
            game
        }
        public enum AudioSourceEnum
        {
            kill,
            win,
            collder,
            readyGo,
            water,
            magma
        }

        [SerializeField] private AudioClip killAudio;

        [SerializeField] private AudioClip colliderAudio;

        [SerializeField] private AudioClip winAudio;
        
        [SerializeField] private AudioClip readyGoAudio;

        [SerializeField] private AudioClip waterAudil;
        
        [SerializeField] private AudioClip fireAudil;
        
        [SerializeField] private AudioClip hallBgm;
        
        [SerializeField] private AudioClip gameBgm;
        
        private List<AudioSource> audioSources = new List<AudioSource>();
        
        public BallGameManage ballGameManage
        {
            get { return  FenraTra.Instance.DataCenter.Get<GameMainBall>(BallConst.key).ballGameManage; }
        }

        public void PlayAudio(AudioSourceEnum audioSourceEnum)
        {
        }

        /// <summary>
        /// Returns the first source that is not playing, or else adds one. Sources are never
        /// removed from the pool here, so its size only grows.
        /// </summary>
        private AudioSource GetIdleAudioSources()
        {
            foreach (AudioSource audioSource in audioSources)
            {
                if (!audioSource.isPlaying)
                {
                    return audioSource;
                }
            }

            AudioSource audioSourceCreate = CreateAudioSource();
            audioSources.Add(audioSourceCreate);
            return audioSourceCreate;
        }

        private AudioSource CreateAudioSource()
        {
            return gameObject.AddComponent<AudioSource>();
        }

        public void StopAudio()
        {
            // Only sources created through the pool are stopped; other AudioSources on the object
            // are untouched.
            foreach (AudioSource audioSource in audioSources)
            {
                if (audioSource.isPlaying)
                {
                    audioSource.Stop();
                }
            }
        }

    }
}
