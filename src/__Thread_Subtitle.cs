/*
 * Copies the scene's EventSubtitle label, sets its text and color, and can play a clip; each frame
 * LateUpdate scales the label and volume by the distance between Yan and SourceSpot. Call Init
 * before the first LateUpdate and assign Yan and SourceSpot. When Timer drops below zero, the copy
 * and this object are destroyed.
 */
using UnityEngine;

namespace posemod_yanscmds
{
    public class __Thread_Subtitle : MonoBehaviour
    {
        public Transform Yan;
        public Transform SourceSpot;
        public Transform Subtitle;
        public AudioSource ASource;

        public float Timer;
        public float InitY;

        public void Init(string theText, AudioClip aClip, float theTime, Color theColor)
        {
            GameObject template = GameObject.Find("EventSubtitle");
            Subtitle = GameObject.Instantiate(template, template.transform.parent).transform;
            Subtitle.gameObject.SetActive(true);
            // InitY keeps the label's starting z so the offset below builds on a fixed base.
            InitY = Subtitle.localPosition.z;
            Subtitle.GetComponent<UILabel>().text = theText;
            // Color.clear means the template's color is kept.
            if (theColor != Color.clear) Subtitle.GetComponent<UILabel>().color = theColor;
            if (theTime == 0) Timer = float.NaN; else Timer = theTime;

            if (aClip != null)
            {
                ASource = gameObject.AddComponent<AudioSource>();
                ASource.clip = aClip;
                ASource.Play();
                // A clip's length replaces theTime, so the subtitle lasts as long as the audio.
                Timer = aClip.length;
            }
        }

        public void LateUpdate()
        {
            float DistToYan = Vector3.Distance(Yan.position, SourceSpot.position);
            if (DistToYan < 2f)
            {
                Subtitle.localScale = Vector3.one;
                if (ASource != null) ASource.volume = 1f;
            }
            else if (DistToYan < 10f)
            {
                // Linear fade from 2 to 10 units: at 5 units, value is 0.5, giving half scale,
                // half volume and a z of InitY plus 100.
                float value = (1f - (DistToYan / 10f));
                Subtitle.localScale = new Vector3(value, value, value);
                Subtitle.localPosition = new Vector3(Subtitle.localPosition.x, Subtitle.localPosition.y, InitY + value * 200f);
                if (ASource != null) ASource.volume = value;
            }
            else
            {
                Subtitle.localScale = Vector3.zero;
                if (ASource != null) ASource.volume = 0f;
            }

            if (Timer != float.NaN)
            {
                Timer -= Time.deltaTime;
                if (Timer < 0f)
                {
                    Destroy(Subtitle.gameObject);
                    Destroy(gameObject);
                }
            }

            if (ASource != null)
            {
                // Pitch follows Time.timeScale, so the audio slows or speeds with the game.
                ASource.pitch = Time.timeScale;
            }
        }
    }
}
