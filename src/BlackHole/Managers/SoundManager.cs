/*
 * Loads every audio clip at singleton init and groups it by name. It also creates one AudioSource
 * child for each AudioSourceType, named after the enum value. Callers play clips by name on a
 * chosen source, with optional looping, fading, clip index or pitch. Volume is set per source, or
 * for music versus all the other sources. Every lookup is a dictionary index by string, so an
 * unknown clip name throws KeyNotFoundException.
 */
using QFramework;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using BlackHole.Tools;

namespace BlackHole.Managers
{
    public class SoundManager : MonoSingleton<SoundManager>
    {
        
        public enum Clips
        {
            MusicMenu,
            MusicSingleMode,
            Sfx3sCountDown,
            SfxConsume,
            SfxUIButtonPress,
        }

        public enum AudioSourceType
        {
            BgMusic,
            SFX_Player,
            SFX_Effects_1,
            SFX_Effects_2,
        }

        /// <summary>
        /// Maps a clip name to its clips. A plain name holds one clip. A name with "_" is keyed by
        /// the text before its first "_" and holds that run of clips.
        /// </summary>
        private Dictionary<string, List<AudioClip>> audioDict;
        /// <summary>
        /// Keyed by AudioSourceType names, so callers use sourceType.ToString() to find a source.
        /// </summary>
        private Dictionary<string, AudioSource> sourceDict;
        /// <summary>
        /// Remembers the last fade coroutine started per source so that a new fading PlaySfx can
        /// stop it.
        /// </summary>
        private Dictionary<AudioSource, Coroutine> fadeDict = new Dictionary<AudioSource, Coroutine>();
        private string[] sourceTypeStrings;
        private GameObject sourcePrefab;

        private float pitchPerLevel;
        private float basePitch;

        
        public int pitchLevelAmount = 7;

        private SoundManager()
        {
            
        }

        /// <summary>
        /// Builds the clip and source tables when the singleton is created, so they exist before
        /// any play call.
        /// </summary>
        public override void OnSingletonInit()
        {
            base.OnSingletonInit();
            Initialize();
        }

        private void Initialize()
        {
            LoadAudioClips();
            AddAudioSources();
        }

        private void LoadAudioClips()
        {
            audioDict = new Dictionary<string, List<AudioClip>>();
            AudioClip[] clipList = ResManager.LoadAllRes<AudioClip>(ResType.Audio);
            string nameIndex = null;

            for (int i = 0; i < clipList.Length; i++)
            {
                // Groups layered clips. For example, the order "Step_1", "Step_2", "Hit" gives
                // "Step" → [Step_1, Step_2] and "Hit" → [Hit].
                if (clipList[i].name.Contains("_")) // Select Layered Clips
                {
                    List<AudioClip> theClipList = new List<AudioClip>();
                    string[] splitString = clipList[i].name.Split('_');
                    nameIndex = splitString[0];
                    
                    // Only adjacent clips with the same prefix are collected. A prefix that
                    // appears again later, or equals a plain clip name, makes Add throw
                    // ArgumentException.
                    do
                    {
                        theClipList.Add(clipList[i]);
                        i++;

                        if (i >= clipList.Length) break;
                    } while (clipList[i].name.Split('_')[0] == nameIndex);
                
                    
                    audioDict.Add(splitString[0], theClipList);
                    // Steps back one, because the loop's i++ would otherwise skip the first clip
                    // after the group.
                    i--;
                }
                else // Single Clips
                {
                    List<AudioClip> theClipList = new List<AudioClip>();
                    theClipList.Add(clipList[i]);
                    audioDict.Add(clipList[i].name, theClipList);
                }
            }
        }

        private void AddAudioSources()
        {
            sourcePrefab = ResManager.LoadRes<GameObject>(ResType.AudioPrefab, "AudioSource_Default");
            sourceDict = new Dictionary<string, AudioSource>();
            // One source is made per enum value, so adding an AudioSourceType value adds a source
            // automatically.
            sourceTypeStrings = System.Enum.GetNames(typeof(AudioSourceType));

            for (int i = 0; i < sourceTypeStrings.Length; i++)
            {
                GameObject go = Instantiate(sourcePrefab);
                go.transform.SetParent(transform);
                go.name = sourceTypeStrings[i];
                sourceDict.Add(sourceTypeStrings[i], go.GetComponent<AudioSource>());
            }
        }

        /// <summary>
        /// Reads the saved music or effects volume. PlayerPrefs.GetFloat returns 0 when the key was
        /// never set.
        /// </summary>
        private float GetDefaultAudioSourceVolume(AudioSourceType sourceType)
        {

            if(sourceType == AudioSourceType.BgMusic)
            {
                return PlayerPrefs.GetFloat("Setting_Music");
            }

            return PlayerPrefs.GetFloat("Setting_Sfx");
        }

        public int GetClipListLength(string clipName)
        {
            return audioDict[clipName].Count;
        }

        /// <summary>
        /// Always plays the first clip of the list, with pitch reset to 1. The source's volume is
        /// left as it is.
        /// </summary>
        public void PlaySfx(AudioSourceType sourceType, string clipName, bool isLoop)
        {
            AudioSource theSource = sourceDict[sourceType.ToString()];

            theSource.clip = audioDict[clipName][0];
            theSource.pitch = 1;
            theSource.loop = isLoop;
            theSource.Play();
        }

        /// <summary>
        /// Plays the button clip on SFX_Effects_2, so it cuts off whatever that source was playing.
        /// </summary>
        public void PlayButton()
        {
            AudioSource theSource = sourceDict[AudioSourceType.SFX_Effects_2.ToString()];

            theSource.clip = audioDict[Clips.SfxUIButtonPress.ToString()][0];
            theSource.pitch = 1;
            theSource.loop = false;
            theSource.Play();
        }

        public void PlaySfx(AudioSourceType sourceType, string clipName, bool isLoop, bool isFade)
        {
            AudioSource theSource = sourceDict[sourceType.ToString()];
            // Stops only a fade still running on this source.
            if (fadeDict.ContainsKey(theSource))
            {
                // Stopping the previous fade keeps two fades from driving the same source's
                // volume.
                StopCoroutine(fadeDict[theSource]);
            }
            // The fade targets the saved setting volume, not the source's current volume.
            float theVolume = GetDefaultAudioSourceVolume(sourceType);

            if (isFade)
            {
                fadeDict[theSource] = StartCoroutine(PlayFadeSfx(theSource, theVolume, clipName, isLoop));
            }
            else
            {
                theSource.clip = audioDict[clipName][0];
                theSource.pitch = 1;
                theSource.loop = isLoop;
                theSource.Play();
            }
        }

        private IEnumerator PlayFadeSfx(AudioSource targetSource, float originVolume, string clipName, bool isLoop)
        {
            float fadeTime = 1f;
            float elaspedTime = 0;

            // Fades out over 1 second only when something is already playing. A silent source
            // switches clip immediately.
            if (targetSource.isPlaying)
            {
                while (elaspedTime < fadeTime)
                {
                    elaspedTime += Time.deltaTime;
                    // The fade out starts from the saved volume, so a source set louder or quieter
                    // jumps to that level first.
                    targetSource.volume = Mathf.Lerp(originVolume, 0f, elaspedTime / fadeTime);
                    yield return null;
                }
            }

            // The clip is swapped at volume 0, then faded back in over 1 second.
            targetSource.clip = audioDict[clipName][0];
            targetSource.pitch = 1;
            targetSource.loop = isLoop;
            targetSource.Play();

            elaspedTime = 0f;
            while (elaspedTime < fadeTime)
            {
                elaspedTime += Time.deltaTime;
                targetSource.volume = Mathf.Lerp(0f, originVolume, elaspedTime / fadeTime);
                yield return null;
            }

            // The last Lerp step can stop short of 1, so the volume is set exactly at the end.
            targetSource.volume = originVolume;
        }

        public void PlaySfx(AudioSourceType sourceType, string clipName, int index)
        {
            AudioSource theSource = sourceDict[sourceType.ToString()];

            // An index past the end plays the last clip and logs a warning. For example, index 5
            // on a 3-clip list plays index 2.
            if (index >= audioDict[clipName].Count)
            {
                index = audioDict[clipName].Count - 1;
                Debug.LogWarning("Input index for " + clipName + " List is out of range. Playing clip of the last index.");
            }

            theSource.clip = audioDict[clipName][index];
            theSource.pitch = 1;
            // loop is not set here, so the source keeps the loop setting from its previous use.
            theSource.Play();
        }

        public void PlaySfx(AudioSourceType sourceType, string clipName, int index, float pitch)
        {
            AudioSource theSource = sourceDict[sourceType.ToString()];

            if (index >= audioDict[clipName].Count)
            {
                index = audioDict[clipName].Count - 1;
                Debug.LogWarning("Input index for " + clipName + " List is out of range. Playing clip of the last index.");
            }

            theSource.clip = audioDict[clipName][index];
            // The pitch set here stays on the source until a later play call resets it to 1.
            theSource.pitch = pitch;
            theSource.Play();
        }

        public void StopSfx(AudioSourceType sourceType)
        {
            AudioSource theSource = sourceDict[sourceType.ToString()];

            theSource.Stop();
        }

        public void StopAllSfx()
        {
            // Includes BgMusic, so the music stops too.
            for (int i = 0; i < sourceTypeStrings.Length; i++)
            {
                AudioSource theSource = sourceDict[sourceTypeStrings[i]];

                theSource.Stop();
            }
        }

        public void AdjustMusicVolume(float volume)
        {
            AudioSource musicSource = sourceDict[AudioSourceType.BgMusic.ToString()];
            musicSource.volume = volume;
        }

        public void AdjustSfxVolume(float volume)
        {
            for(int i = 0; i < sourceTypeStrings.Length; i++)
            {
                // Skips only the music source. Every other source gets the same volume.
                if(sourceTypeStrings[i] != AudioSourceType.BgMusic.ToString())
                {
                    AudioSource theAudioSource = sourceDict[sourceTypeStrings[i]];
                    theAudioSource.volume = volume;

                }
            }
        }

        public void AdjustAudioSourceVolume(AudioSourceType sourceType, float volume)
        {
            AudioSource theSource = sourceDict[sourceType.ToString()];
            theSource.volume = volume;
        }
    }
}
