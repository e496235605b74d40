namespace FenbeNia
{
    using System.Collections;
    using UnityEngine;

    /// <summary>
    /// Audio and input helpers of the UI manager, reached as UIManagerBase&lt;T&gt;.X or T.X.
    /// There is no mixer: the state is the current music, the last sound and the volumes that the
    /// option sliders keep in PlayerPrefs ("volume_music", "volume_sound", "volume_voice").
    /// </summary>
    public class UIManagerBase<T> : PrinoToSingletonNewGameObject<T> where T : PrinoToSingletonGameObject<T>
    {
        #region // audio
        /// <summary>
        /// The music playing now.
        /// </summary>
        public static string music;
        /// <summary>
        /// The last sound effect played (a muted sound channel plays nothing).
        /// </summary>
        public static string sound;

        protected static float GetVolume(Enums.AudioCategory category)
        {
            return PlayerPrefs.GetFloat("volume_" + category, 1f);
        }

        protected static void SetVolume(Enums.AudioCategory category, float volume)
        {
            PlayerPrefs.SetFloat("volume_" + category, volume);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Plays a sound effect after delay seconds; oneShot plays it over the sound already
        /// playing, which is the same thing without a mixer.
        /// </summary>
        public static void AudioPlay(string name, float delay = 0f, bool oneShot = false)
        {
            if (delay > 0f)
            {
                Instance.StartCoroutine(_AudioPlay(name, delay));
            }
            else if (GetVolume(Enums.AudioCategory.sound) > 0f)
            {
                sound = name;
            }
        }

        static IEnumerator _AudioPlay(string name, float delay)
        {
            yield return new WaitForSeconds(delay);
            AudioPlay(name);
        }

        /// <summary>
        /// Switches the looping music; the same track keeps playing.
        /// </summary>
        public static void AudioPlayMusic(string name)
        {
            music = name;
        }
        #endregion

        #region // input, grid
        /// <summary>
        /// Turns the input off while an animation runs. The back key is the input the game reads
        /// itself, so it is the scene manager that is switched.
        /// </summary>
        public static void CameraInput(bool enable)
        {
            BCSceneManager.Instance.enabled = enable;
        }

        /// <summary>
        /// Fills grid up to count children made from prefab, named "0".."count-1"; children already
        /// there are kept, so a second call adds none.
        /// </summary>
        public static IEnumerator AddGridChild(UIGrid grid, GameObject prefab, int count)
        {
            for (int i = grid.transform.childCount; i < count; i++)
            {
                NGUITools.AddChild(grid.gameObject, prefab).name = i.ToString();
            }
            yield break;
        }
        #endregion
    }
}
