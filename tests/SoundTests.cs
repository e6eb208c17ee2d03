/*
 * Exercises the sound, subtitle and video commands against the scene that Cutscene.Start builds,
 * and asserts what each command leaves on GameObjects, AudioSources, labels and VideoPlayers.
 * Clips exist only when Cutscene.Wav has registered them first, so each test registers them before
 * it plays anything. Some effects appear only after Cutscene.Frames advances time, so those tests
 * step frames and assert both before and after.
 */
using System.Linq;
using posemod_yanscmds;
using UnityEngine;
using UnityEngine.Video;
using Xunit;
using C = posemod_yanscmds.posemod_commands_yan;

namespace tests
{
    public class SoundTests
    {
        [Fact]
        public void J13_MusicAndSound()
        {
            Cutscene.Start();
            // The 0.5 passed here is the clip length that the shots[0].clip.length assertion below
            // expects back.
            Cutscene.Wav("bell.wav", 0.5f);
            GameObject speaker = new GameObject("Speaker");
            speaker.transform.position = new Vector3(1f, 0f, 1f);
            JukeboxScript jukebox = Object.FindObjectOfType<JukeboxScript>();

            // The jukebox is expected to end with LastVolume 0.25, FadeSpeed 10 and Volume equal
            // to the requested 0.8.
            C.musicvolume(0.8f);
            Assert.Equal(new[] { 0.25f, 10f, 0.8f }, new[] { jukebox.LastVolume, jukebox.FadeSpeed, jukebox.Volume });

            // playsound places its one-shot source at the speaker's position, and playsound2
            // places it at the given point; the assertion below relies on the order in which the
            // two sources are found.
            C.playsound("bell.wav", speaker);
            C.playsound2("bell.wav", new Vector3(3f, 0f, 3f));
            AudioSource[] shots = Object.FindObjectsOfType<AudioSource>();
            Assert.Equal(new[] { speaker.transform.position, new Vector3(3f, 0f, 3f) }, shots.Select(s => s.transform.position));
            Assert.All(shots, s => Assert.True(s.isPlaying));
            Assert.Equal(0.5f, shots[0].clip.length);

            // The three calls add child AudioSources to the speaker, with volumes 0.4, 0.6 and 1.
            // Only playsound4 sets a pitch (2) and looping. Each call adds one pm_SoundMonitor, so
            // three are counted below.
            C.playsound3("bell.wav", false, speaker, 0.4f);
            C.playsound4("bell.wav", true, speaker, 0.6f, 2f);
            C.playsound5("bell.wav", speaker, true, false);
            AudioSource[] sources = speaker.GetComponentsInChildren<AudioSource>(true);
            Assert.Equal(new[] { 0.4f, 0.6f, 1f }, sources.Select(s => s.volume));
            Assert.Equal(2f, sources[1].pitch);
            Assert.True(sources[1].loop && sources[1].isPlaying);
            Assert.Equal(3, speaker.GetComponentsInChildren<C.pm_SoundMonitor>(true).Length);

            // replaceaudio needs an AudioSource already on the speaker and swaps its clip for the
            // loaded one, named without the .wav extension.
            speaker.AddComponent<AudioSource>();
            C.replaceaudio("bell.wav", speaker);
            Assert.Equal("bell", speaker.GetComponent<AudioSource>().clip.name);
        }

        [Fact]
        public void J13_MonitorReleasesOnlyAnEndedSource()
        {
            Cutscene.Start();
            Cutscene.Wav("bell.wav", 0.5f);
            GameObject speaker = new GameObject("Speaker");
            speaker.transform.position = new Vector3(1f, 0f, 1f);
            // The expected pitches below equal each source's set pitch times Time.timeScale: 1 ×
            // 0.5 = 0.5 for the one-shot source and 2 × 0.5 = 1 for the looping one.
            C.playsound3("bell.wav", false, speaker, 1f);
            C.playsound4("bell.wav", true, speaker, 1f, 2f);
            AudioSource once = speaker.GetComponentsInChildren<AudioSource>(true)[0];
            AudioSource looping = speaker.GetComponentsInChildren<AudioSource>(true)[1];
            // Time.timeScale is global Unity state, so it is put back to 1 before the asserts;
            // otherwise later tests would run at half speed.
            Time.timeScale = 0.5f;

            // Two frames of 0.2 s (0.4 s) fall short of the 0.5 s clip, so both monitors remain.
            Cutscene.Frames(2, 0.2f);
            Assert.Equal(new[] { 0.5f, 1f }, new[] { once.pitch, looping.pitch });
            Assert.True(once.enabled);
            Assert.Equal(2, speaker.GetComponentsInChildren<C.pm_SoundMonitor>(true).Length);

            // Ten more frames (2.4 s in all) pass the clip's end. Only the non-looping source is
            // disabled and loses its clip, and only its monitor goes away.
            Cutscene.Frames(10, 0.2f);
            Time.timeScale = 1f;
            Assert.False(once.enabled);
            Assert.Null(once.clip);
            Assert.True(looping.enabled && looping.isPlaying);
            Assert.Single(speaker.GetComponentsInChildren<C.pm_SoundMonitor>(true));
        }

        [Fact]
        public void J13_MissingFilePlaysNothing()
        {
            Cutscene.Start();
            GameObject speaker = new GameObject("Speaker");
            speaker.transform.position = new Vector3(1f, 0f, 1f);

            // none.wav was never registered, so none of these calls may start a playing source or
            // add a monitor.
            C.playsound("none.wav", speaker);
            C.playsound3("none.wav", false, speaker, 1f);
            C.replaceaudio("none.wav", speaker);

            Assert.DoesNotContain(Object.FindObjectsOfType<AudioSource>(), s => s.isPlaying);
            Assert.Empty(speaker.GetComponentsInChildren<C.pm_SoundMonitor>(true));
        }

        [Fact]
        public void J14_Subtitles()
        {
            posemod_commands_yan commands = Cutscene.Start();
            Cutscene.Wav("line.wav", 0.5f);
            GameObject speaker = new GameObject("Speaker");
            speaker.transform.position = new Vector3(1f, 0f, 1f);
            UILabel label = commands.Subtitle;

            commands.subtitletext("Hello");
            commands.subtitlecolor(Color.clear);
            commands.subtitlesize(new Vector3(2f, 2f, 2f));
            commands.subtitleposition(new Vector3(0f, 10f, 0f));
            Assert.Equal("Hello", label.text);
            Assert.Equal(Color.clear, label.color);
            Assert.Equal(new Vector3(2f, 2f, 2f), label.transform.localScale);
            Assert.Equal(new Vector3(0f, 10f, 0f), label.transform.localPosition);
            // subtitleclean empties only the first label, so the subtitle2 calls that follow are
            // checked against a separate label.
            commands.subtitleclean();
            commands.subtitle2text("Hi");
            commands.subtitle2color(Color.clear);
            commands.subtitle2size(Vector3.one);
            commands.subtitle2position(Vector3.one);
            Assert.Equal("", label.text);
            Assert.Equal("Hi", commands.Subtitle2.text);
            commands.subtitle2clean();
            Assert.Equal("", commands.Subtitle2.text);

            // With a clip, the thread plays it through ASource. With an empty file name, ASource
            // stays null. A duration of 0 keeps "Stays" on screen.
            commands.subtitle__newfromsound("Ding", "line.wav", speaker);
            commands.subtitle__newfromsound("Quiet", "", speaker, new Color(1f, 0f, 0f));
            commands.subtitle__new("Stays", 0f, speaker);
            __Thread_Subtitle[] threads = Object.FindObjectsOfType<__Thread_Subtitle>();
            Assert.Equal(new[] { "Ding", "Quiet", "Stays" }, threads.Select(t => t.Subtitle.GetComponent<UILabel>().text));
            Assert.Equal(new Color(1f, 0f, 0f), threads[1].Subtitle.GetComponent<UILabel>().color);
            Assert.True(threads[0].ASource.isPlaying);
            Assert.Null(threads[1].ASource);

            // Six frames of 0.1 s (0.6 s) outlast the 0.5 s clip, so only "Ding" goes away;
            // "Quiet" and "Stays" remain.
            Cutscene.Frames(6, 0.1f);
            Assert.Equal(new[] { "Quiet", "Stays" }, Object.FindObjectsOfType<__Thread_Subtitle>().Select(t => t.Subtitle.GetComponent<UILabel>().text));
        }

        [Theory]
        [InlineData(1f, 1f, 0f)]
        [InlineData(6f, 0.4f, 80f)]
        [InlineData(12f, 0f, 0f)]
        public void J14_SubtitleShrinksWithDistance(float distance, float scale, float z)
        {
            posemod_commands_yan commands = Cutscene.Start();
            GameObject source = new GameObject("Source");
            source.transform.position = commands.Yan.transform.position + new Vector3(distance, 0f, 0f);

            // A 0.25 s duration survives the first 0.1 s frame and is gone once two more frames
            // bring the total to 0.3 s, along with its __Thread_Subtitle.
            commands.subtitle__new("Far", 0.25f, source, new Color(0f, 0f, 1f));
            Cutscene.Frames(1, 0.1f);
            Transform label = GameObject.Find("EventSubtitle(Clone)").transform;

            Assert.Equal(scale, label.localScale.x, 4);
            Assert.Equal(z, label.localPosition.z, 3);
            Cutscene.Frames(2, 0.1f);
            Assert.Null(GameObject.Find("EventSubtitle(Clone)"));
            Assert.Empty(Object.FindObjectsOfType<__Thread_Subtitle>());
        }

        [Fact]
        public void J15_Video()
        {
            Cutscene.Start();
            GameObject camera = GameObject.Find("Main Camera");

            // Both players go on the main camera. playvideo uses alpha 0.5, and its URL is built
            // under streamingAssetsPath/PoseMod/Videos. playvideo2 uses alpha 1.
            C.playvideo("intro.mp4");
            C.playvideo2("outro.mp4");
            VideoPlayer[] players = camera.GetComponentsInChildren<VideoPlayer>(true);
            Assert.Equal(Application.streamingAssetsPath + "/PoseMod/Videos/intro.mp4", players[0].url);
            Assert.Equal(new[] { 0.5f, 1f }, players.Select(p => p.targetCameraAlpha));
            // The first player is expected to be at frame 100 right after it starts.
            Assert.Equal(100, players[0].frame);
            Assert.All(players, p => Assert.True(p.isPlaying && !p.playOnAwake && !p.isLooping && p.renderMode == VideoRenderMode.CameraFarPlane));

            // stopvideo stops the playvideo player and removes it, leaving only the playvideo2
            // player on the camera.
            C.stopvideo();
            Assert.False(players[0].isPlaying);
            Assert.Equal(new[] { players[1] }, camera.GetComponentsInChildren<VideoPlayer>(true));
        }
    }
}
