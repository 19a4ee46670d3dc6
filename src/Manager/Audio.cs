/*
 * Singleton that owns one added AudioSource for one-shot effects and a looping track, loading
 * clips by name from the Resources "Sound" folder. The "sound" switch sets the global
 * AudioListener volume, so muting affects every source in the scene, not only this one.
 */
using UnityEngine;
using Config;

namespace Manager
{
    class Audio : Singleton<Audio>
    {
        public AudioSource audioSource;

        void Awake()
        {
            this.audioSource = gameObject.AddComponent<AudioSource>();
            // Applies the saved switch at startup; call ResetSound again whenever the switch
            // changes.
            ResetSound();
        }

        public void ResetSound()
        {
            if (Switcher.Get("sound")) AudioListener.volume = 1;
            else AudioListener.volume = 0;
        }

        public void PlayAudio(AudioClip audio)
        {
            // Clears the clip and loop flag that PlayAudioRepeat sets, before the one-shot plays.
            audioSource.clip = null;
            audioSource.loop = false;
            if (audioSource == null)
                audioSource = GetComponent<AudioSource>();

            // PlayOneShot layers the clip over whatever is already playing on this source instead
            // of replacing it.
            audioSource.PlayOneShot(audio);

        }
        public void PlayAudio(string audioName)
        {
            AudioClip audio = Resources.Load<AudioClip>("Sound/" + audioName);
            this.PlayAudio(audio);
           
        }

        public void PlayAudioRepeat(string audioName)
        {
            AudioClip audio = Resources.Load<AudioClip>("Sound/" + audioName);
            // Plays the loaded clip on a loop; Stop ends it.
            audioSource.clip = audio;
            audioSource.loop = true;
            audioSource.Play();
        }

        public void Stop()
        {
            audioSource.Stop();
        }

        public void PlaySoundClick()
        {
            AudioClip audio = Resources.Load<AudioClip>("Sound/Click");
            this.PlayAudio(audio);
        }

        public void PlaySoundJoin()
        {
            AudioClip audio = Resources.Load<AudioClip>("Sound/Join");
            this.PlayAudio(audio);

        }

        public void PlaySoundDiv()
        {
            AudioClip audio = Resources.Load<AudioClip>("Sound/ChiaBai");
            this.PlayAudio(audio);
        }
        public void PlaySoundUpDown()
        {
            AudioClip audio = Resources.Load<AudioClip>("Sound/UpDown");
            this.PlayAudio(audio);
        }

        public void PlaySoundHitCard()
        {
            AudioClip audio = Resources.Load<AudioClip>("Sound/HitCard");
            this.PlayAudio(audio);
        }

        public void PlaySoundSortCard()
        {
            AudioClip audio = Resources.Load<AudioClip>("Sound/SortCard");
            this.PlayAudio(audio);
        }
    }
}
