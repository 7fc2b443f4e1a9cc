/*
 * Plays background music and sound effects on two AudioSources that Setup adds to this GameObject:
 * a looping one for music and a non-looping one for effects. Clips assigned in the inspector are
 * indexed by clip name, so callers pick them by string, or pick effects by SEType, which maps to a
 * file name. PlayBGM(AudioClip), StopBGM and the effect methods use the sources without a null
 * check, so Setup must run before them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Belravio;

namespace NekoKaidan
{
    public class SoundManager : Singleton<SoundManager>
    {
        public AudioClip [] BGM;
        public AudioClip [] SE;
        public AudioClip [] gameBGM;

        private Dictionary<string, AudioClip> BGMClips = new Dictionary<string, AudioClip>();
        private Dictionary<string, AudioClip> SEClips = new Dictionary<string, AudioClip>();

        private AudioSource sourceBGM;
        private AudioSource sourceSE;

        protected override void Setup()
        {
            SetupBGM();
            SetupSE();
        }

        private void SetupBGM()
        {
            sourceBGM = gameObject.AddComponent<AudioSource>();
            sourceBGM.playOnAwake = false;
            sourceBGM.loop = true;

            // Music and game music share one dictionary, and Dictionary.Add throws if two clips
            // have the same name.
            foreach (AudioClip clip in BGM) {
                BGMClips.Add(clip.name, clip);
            }
            foreach (AudioClip clip in gameBGM) {
                BGMClips.Add(clip.name, clip);
            }
        }

        private void SetupSE()
        {
            sourceSE = gameObject.AddComponent<AudioSource>();
            sourceSE.playOnAwake = false;
            sourceSE.loop = false;

            foreach (AudioClip clip in SE) {
                SEClips.Add(clip.name, clip);
            }
        }

#region BGM

        public void PauseBGM()
        {
            if (sourceBGM != null && sourceBGM.isPlaying) sourceBGM.Pause();
        }

        public void PlayBGM()
        {
            if (sourceBGM != null && null != sourceBGM.clip) sourceBGM.Play();
        }

        public void PlayBGM(string name)
        {
            if (false == BGMClips.ContainsKey(name)) return;
            PlayBGM(BGMClips[name]);
        }

        public void PlayBGM(AudioClip clip)
        {
            // When the requested clip is already playing, it keeps running instead of restarting
            // from the beginning.
            if (sourceBGM.clip == clip && sourceBGM.isPlaying) return;
            sourceBGM.Stop();
            sourceBGM.clip = clip;
            sourceBGM.Play();
        }

        public AudioClip GetRandomBGM()
        {
            // Range with int bounds excludes the upper bound, so a 3-clip array gives index 0, 1
            // or 2. With an empty array the lookup throws.
            int index = UnityEngine.Random.Range(0, gameBGM.Length);
            return gameBGM[index];
        }

        public void StopBGM()
        {
            if(sourceBGM.isPlaying) sourceBGM.Stop();
        }

#endregion

#region SE

        public void PlaySE(string name)
        {
            if (false == SEClips.ContainsKey(name)) return;
            AudioClip clip = SEClips[name];
            if (sourceSE.clip == clip) return;
            sourceSE.PlayOneShot(clip);
        }

        public void PlaySE(SEType type)
        {
            PlaySE(GetSEFileName(type));
        }

        public void StopSE()
        {
            sourceSE.Stop();
        }

        public enum SEType 
        {
            SelectButton,
            StartStage,
            Climb,
            Fail,
            Goal,
            Blind,
            ClearStage,
            GameOver,
            Pause,
        }

        private static string GetSEFileName(SEType type)
        {
            // Entries are read by the enum's integer value, so their order must follow SEType. For
            // example, GameOver is 7 and gives "se_result_fail".
            string[] files = 
            {
                "se_select_button",
                "se_select_gamestart",
                "se_game_climb",
                "se_game_death",
                "se_game_goal",
                "se_game_blind",
                "se_result_success",
                "se_result_fail",
                "se_button_pause",
            };
            return files[(int)type];
        }
        #endregion

    }
}
