// Stand-in for Managed DirectX 9 Microsoft.DirectX.AudioVideoPlayback (Audio, Video): a playback device, so it
// renders no sound or picture. Duration and Video.Size are read from the file by TagLibSharp; a file it cannot
// read throws, as the real classes do. Playing/Paused and CurrentPosition follow a clock.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.DirectX.AudioVideoPlayback
{
    public class Audio : IDisposable
    {
        readonly Stopwatch clock = new Stopwatch();
        double startPosition;
        bool paused;

        public Audio(string fileName)
        {
            Open(fileName, false);
        }

        public event EventHandler Ending;

        public double Duration { get; private set; }

        public bool Playing { get { return clock.IsRunning; } }

        public bool Paused { get { return paused; } }

        public double CurrentPosition
        {
            get { return Math.Min(Duration, startPosition + clock.Elapsed.TotalSeconds); }
            set { startPosition = Math.Max(0, Math.Min(Duration, value)); if (clock.IsRunning) clock.Restart(); else clock.Reset(); }
        }

        public void Open(string fileName, bool autoRun)
        {
            using (TagLib.File file = TagLib.File.Create(fileName))
            {
                Duration = file.Properties.Duration.TotalSeconds;
                ReadProperties(file.Properties);
            }
            if (autoRun) Play();
        }

        protected virtual void ReadProperties(TagLib.Properties properties) { }

        public void Play() { paused = false; clock.Start(); }

        public void Pause() { paused = true; clock.Stop(); }

        public void Stop() { paused = false; startPosition = 0; clock.Reset(); }

        public void Dispose() { Stop(); Ending = null; }
    }

    public class Video : Audio
    {
        public Video(string fileName) : base(fileName) { }

        public Size Size { get; set; }

        public Control Owner { get; set; }

        protected override void ReadProperties(TagLib.Properties properties)
        {
            Size = new Size(properties.VideoWidth, properties.VideoHeight);
        }
    }
}
