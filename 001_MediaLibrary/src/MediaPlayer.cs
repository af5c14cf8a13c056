#region Using directives

using Microsoft.DirectX.AudioVideoPlayback;
using System;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace MediaLibrary
{
    /// <summary> Encapsulates basic functionality and properties for a media player object
    /// used by the media library application. </summary>
    class MediaPlayer
    {
        #region Fields

        Video videoPlayerField;
        Audio audioPlayerField;
        Panel mediaPanel;
        zap.VISTA_Track progressBar;
        Timer mediaTimer;
        Size originalSize;
        Point originalLocation;

        #endregion

        #region Constructors

        public MediaPlayer(Panel panel, zap.VISTA_Track progressBar, Timer timer)
        {
            this.mediaPanel = panel;
            this.mediaTimer = timer;
            this.progressBar = progressBar;
            // The size is captured once here, so AdjustMediaPanelLocation centres every later
            // video against the panel's first size, even after the panel has been shrunk to fit an
            // earlier video.
            this.originalSize = panel.Size;
            this.originalLocation = panel.Location;
        }

        #endregion

        #region Public Methods

        /// <summary> Initializes an audio or video player with the passed-in file at hand. </summary>
        /// <param name="fileToPlay"> The video or audio file to play. </param>
        /// <param name="type"> The file's file format type, (ie: ".mp3", ".wav", ect). </param>
        public void InitializePlayer(string fileToPlay, string type)
        {
            // Disposing any previous player first keeps at most one of the two player fields set.
            // The other methods check the video field before the audio field and rely on that.
            this.ResetPlayer();

            // Any type that is not audio, including images or unknown extensions, is handed to
            // Video.
            if (Utils.FormatIsAudio(type))
            {
                this.audioPlayerField = new Audio(fileToPlay);
                this.audioPlayerField.Ending += this.AudioVideoEnding;
            }
            else
            {
                this.videoPlayerField = new Video(fileToPlay);
                this.videoPlayerField.Ending += this.AudioVideoEnding;
                this.videoPlayerField.Open(fileToPlay, false);
                // GetAdjustedVideoSize reads videoPlayerField.Size, so the size can only be
                // computed once the file is loaded above.
                Size size = this.GetAdjustedVideoSize();
                this.videoPlayerField.Owner = this.mediaPanel;
                this.videoPlayerField.Size = size;
                // The panel takes the video's size, which is why its location is shifted
                // afterwards to keep it centred.
                this.mediaPanel.Size = size;
                this.AdjustMediaPanelLocation();
                // Leaving the video stopped means the next PlayMedia starts it from the beginning.
                this.videoPlayerField.Stop();
            }

            this.progressBar.Value = 0;
        }

        /// <summary> Stops the media item currently being played and resets the audio/video player objects.</summary>
        public void ResetPlayer()
        {
            // Reset audio player if needed
            if (this.audioPlayerField != null)
            {
                this.audioPlayerField.Stop();
                this.audioPlayerField.Dispose();
                this.audioPlayerField = null;
            }

            // Reset video player if needed
            if (this.videoPlayerField != null)
            {
                this.videoPlayerField.Stop();
                this.videoPlayerField.Dispose();
                this.videoPlayerField = null;
            }
        }

        /// <summary> Plays the appropriate player. </summary>
        public void PlayMedia()
        {
            // Check if it is a video player
            if (this.videoPlayerField != null)
            {
                this.PlayVideo();
            }
            // Else the media must be an audio player
            else
            {
                this.PlayAudio();
            }
            // The timer runs only while media plays; StopPlaying and PausePlay stop it again.
            this.mediaTimer.Start();
        }

        /// <summary> Plays the video media. </summary>
        private void PlayVideo()
        {
            // If paused, play
            if (this.videoPlayerField.Paused)
            {
                // Resumes from where Pause left off.
                this.videoPlayerField.Play();
            }
            else if (this.videoPlayerField.Playing)
            {
                // If currently playing, stop and play at start
                this.videoPlayerField.Stop();
                // Stopping first rewinds, so pressing play while already playing restarts from the
                // beginning.
                this.videoPlayerField.Play();
            }
                // Otherwise just play at start
            else
            {
                this.videoPlayerField.Play();
            }
        }

        /// <summary> Plays the audio media. </summary>
        private void PlayAudio()
        {
            // If paused, play
            if (this.audioPlayerField.Paused)
            {
                this.audioPlayerField.Play();
            }
            else if (this.audioPlayerField.Playing)
            {
                // If currently playing, stop and play at start
                this.audioPlayerField.Stop();
                this.audioPlayerField.Play();
            }
                // Otherwise just play at start
            else
            {
                this.audioPlayerField.Play();
            }
        }

        /// <summary> Moves the media panel in the current form to the center of the form. </summary>
        private void AdjustMediaPanelLocation()
        {
            // Offsets are half the difference from the first panel size and are added to the
            // panel's first position. For example, an original 640x480 panel and a 320x240 video
            // move it 160 right and 120 down.
            int x = (this.originalSize.Width - this.mediaPanel.Width)/2;
            int y = (this.originalSize.Height - this.mediaPanel.Height)/2;
            this.mediaPanel.Left = this.originalLocation.X + x;
            this.mediaPanel.Top = this.originalLocation.Y + y;
        }

        /// <summary> Gets a width and height for a video that is no larger than the passed-in panel.
        /// Does not resize videos that are already smaller than the passed-in panel. </summary>
        /// <returns> A new width/height for the passed-in video.</returns>
        private Size GetAdjustedVideoSize()
        {
            Size returnSize = new Size();
            double panelWidth, panelHeight, videoWidth, videoHeight, heightRatio, widthRatio;

            // Bounds come from the size captured in the constructor, not the panel's current size.
            panelWidth = this.originalSize.Width;
            panelHeight = this.originalSize.Height;
            videoWidth = this.videoPlayerField.Size.Width;
            videoHeight = this.videoPlayerField.Size.Height;

            // Videos that already fit keep their native size and are never enlarged.
            if (videoHeight <= panelHeight && videoWidth <= panelWidth)
            {
                returnSize = this.videoPlayerField.Size;
            }
                // Else if one or both of the video dimensions is larger than what we need
            else
            {
                heightRatio = panelHeight/videoHeight;
                widthRatio = panelWidth/videoWidth;
                if (videoHeight > panelHeight && videoWidth > panelWidth)
                {
                    // Using the smaller ratio keeps both sides inside the panel and the aspect
                    // ratio intact. For example, a 1280x720 video in a 640x480 panel gives ratios
                    // 0.667 and 0.5, so width wins and the result is 640x360.
                    if (heightRatio <= widthRatio)
                    {
                        returnSize = new Size(Convert.ToInt32(heightRatio*videoWidth),
                                              Convert.ToInt32(panelHeight));
                    }
                    else
                    {
                        returnSize = new Size(Convert.ToInt32(panelWidth), Convert.ToInt32(widthRatio*videoHeight));
                    }
                }
                else if (videoHeight > panelHeight)
                {
                    // Only the height is too large, so it is clamped and the width scaled by the
                    // same ratio.
                    returnSize = new Size(Convert.ToInt32(heightRatio*videoWidth), Convert.ToInt32(panelHeight));
                }
                else
                {
                    returnSize = new Size(Convert.ToInt32(panelWidth), Convert.ToInt32(widthRatio*videoHeight));
                }
            }
            return returnSize;
        }

        /// <summary> Stops the media that is currently playing. </summary>
        public void StopPlaying()
        {
            if (this.videoPlayerField != null)
            {
                this.videoPlayerField.Stop();
            }
            else if (this.audioPlayerField != null)
            {
                this.audioPlayerField.Stop();
            }
            this.mediaTimer.Stop();
            // Unlike pausing, stopping returns the track bar to the start.
            this.progressBar.Value = 0;
        }

        /// <summary> Pauses the media that is currently playing. </summary>
        public void PausePlay()
        {
            if (this.videoPlayerField != null)
            {
                this.videoPlayerField.Pause();
            }
            else if (this.audioPlayerField != null)
            {
                this.audioPlayerField.Pause();
            }
            // The track bar is left where it is, so a later play continues from the same point.
            this.mediaTimer.Stop();
        }

        /// <summary> Gets the length of the media file currently being played/loaded. </summary>
        /// <returns> The size (double) of the video file. </returns>
        public double GetFileDuration()
        {
            if (this.videoPlayerField != null)
            {
                return this.videoPlayerField.Duration;
            }
            if (this.audioPlayerField != null)
            {
                return this.audioPlayerField.Duration;
            }
            // Zero is returned when no media is loaded; GetCurrentPosition follows the same rule.
            return 0;
        }

        /// <summary> Gets the current position of the player in seconds. </summary>
        /// <returns> The current position of the player. </returns>
        public double GetCurrentPosition()
        {
            if (this.videoPlayerField != null)
            {
                return this.videoPlayerField.CurrentPosition;
            }
            if (this.audioPlayerField != null)
            {
                return this.audioPlayerField.CurrentPosition;
            }
            return 0;
        }

        /// <summary> When the media player finishes playing, stops the player from playing. </summary>
        /// <param name="sender"> The sender of the event. </param>
        /// <param name="e"> The arguments for this event. </param>
        private void AudioVideoEnding(object sender, EventArgs e)
        {
            // Both players share this handler, so the end of either kind of media stops the timer
            // and resets the track bar.
            this.StopPlaying();
        }

        /// <summary> Sets the current position of the player (in case the user uses the track bar).</summary>
        /// <param name="position"> The new position of the player. </param>
        public void SeekCurrentPosition(double position)
        {
            if (this.videoPlayerField != null)
            {
                // Positions are in seconds, the same unit that GetFileDuration reports.
                this.videoPlayerField.CurrentPosition = position;
            }
            else
            {
                this.audioPlayerField.CurrentPosition = position;
            }
        }

        #endregion
    }
}
