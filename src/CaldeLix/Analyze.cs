/*
 * Gives one seat's AI its reactions. Built with the table view, a seat and an avatar number, it
 * fixes the voice gender from the avatar. It then turns game events or played combinations into an
 * emotion sprite and voice clips, and hands them to RealPlay for that seat with an optional delay
 * time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace CaldeLix
{
    public class Analyze
    {

        private HitCard[] listHitCard;
        private int numHit;
        private int index;
        Emotion myEmotion;
        Voice myVoice;
        RealPlay context;
        bool[] hadWin = new bool[4];
        GenderAI gender = GenderAI.Nam;

        /// <summary>
        /// idAvt selects the voice gender from _genders, which has 81 entries, so it must be 0 to
        /// 80. id is the seat passed to every ShowEmotion and PlayVoice call.
        /// </summary>
        public Analyze(RealPlay real, int id,int idAvt)
        {
            index = id;
            myEmotion = new Emotion();
            // Any entry other than Nam gives the female voice.
            if (_genders[idAvt] == "Nam")
                gender = GenderAI.Nam;
            else
                gender = GenderAI.Nu;
            myVoice = new Voice(gender);
            context = real;
        }
        private static string[] _genders =
		{
		"Nam",
		"Nam",
		"Nu",
		"Nu",
		"Nu",
		"Nam",
		"Nam",
		"Nam",
		"Nu",
		"Nam",
		"Nu",
		"Nam",
		"Nam",
		"Nu",
		"Nu",
		"Nam",
		"Nu",
		"Nam",
		"Nu",
		"Nu",
		"Nu",
		"Nu",
		"Nu",
		"Nam",
		"Nam",
		"Nu",
		"Nam",
		"Nam",
		"Nu",
		"Nu",
		"Nu",
		"Nam",
		"Nam",
		"Nam",
		"Nu",
		"Nu",
		"Nam",
		"Nu",
		"Nam",
		"Nam",
		"Nu",
		"Nam",
		"Nam",
		"Nam",
		"Nu",
		"Nam",
		"Nu",
		"Nu",
		"Nu",
		"Nu",
		"Nam",
		"Nam",
		"Nu",
		"Nam",
		"Nam",
		"Nam",
		"Nu",
		"Nam",
		"Nam",
		"Nam",
		"Nam",
		"Nam",
		"Nam",
		"Nu",
		"Nam",
		"Nam",
		"Nam",
		"Nam",
		"Nam",
		"Nu",
		"Nam",
		"Nam",
		"Nam",
		"Nam",
		"Nam",
		"Nam",
		"Nam",
		"Nu",
		"Nam",
		"Nam",
		"Nam"
		};
        /// <summary>
        /// Asks Emotion and Voice separately, so an event can show a sprite without sound or play
        /// sound without a sprite. A null result sends nothing for that part.
        /// </summary>
        public void Action(EventHit action, float time=0)
        {
            Sprite s = myEmotion.GetEmotionSprite(action);
            AudioClip[] a = myVoice.GetVoiceAudio(action);
            if (s != null)
            {


                context.ShowEmotion(index, s, time);
            }
            if (a != null)
            {


                context.PlayVoice(index, a, time);
            }
            

        }
        /// <summary>
        /// Voices a played combination, such as a call of its rank or kind; no emotion is shown.
        /// </summary>
        public void PlayVoice(HitCard h, float time=0)
        {
            AudioClip[] s = myVoice.GetVoiceAudio(h);
           
            if (s != null)
            {
                context.PlayVoice(index, s, time);
            }
        }
    }

}
