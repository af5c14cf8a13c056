/*
 * Shows a supplied control in a top-most popup window near a screen point, fading it in, then
 * fading it out once a mouse-down lands outside it. ShowContextPopup shifts the point so the
 * window stays on that screen, starts the fade-in and installs the mouse hook; the hook handler
 * uninstalls the hook and starts the fade-out. Both fades share nowFading: each tick checks it,
 * and a timer whose direction no longer matches stops itself, so starting one fade ends the other.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;

namespace GalveZa.Application.Gui.ContextPanels {
    public partial class ContextPopup : Form {

        #region internal definations

        private enum Fading { In, Out, Not }

        #endregion



        #region private fields

        private const int FadeTimerIntv = 40;
        private double maxOpacity = 0.9;
        private System.Windows.Forms.Timer fadeOutTimer;
        private System.Windows.Forms.Timer fadeInTimer;
        private Fading nowFading = Fading.Not;
        private object lockObj = new object();

        private MouseHook mouseHook;

        #endregion

        #region public variables

        private Control _contextPanel;
        public Control ContextPanel {
            get { return _contextPanel; }
            set {
                if (_contextPanel != null && this.Controls.Contains(_contextPanel)) {
                    this.Controls.Remove(_contextPanel);
                }

                _contextPanel = value;

                // The window takes its size from the panel, so ContextPanel must be set before
                // ShowContextPopup computes the position from Height and Width.
                this.ClientSize = _contextPanel.Size;

                _contextPanel.Dock = DockStyle.Fill;
                _contextPanel.Visible = true;

                this.SuspendLayout();
                this.Controls.Add(_contextPanel);
                this.ResumeLayout(true);
            }
        }

        #endregion

        #region ctor and init

        public ContextPopup() {
            InitializeComponent();
            init();
        }

        #endregion

        #region public methods

        public void ShowContextPopup(Point screenLocation) {
            Rectangle s = Screen.GetBounds(screenLocation);
            // Example: screen bottom 1080, point Y 1000 and height 496 give an overlap of 416, so
            // the window moves up to Y 584 and its bottom sits on the screen edge.
            int overlapY = (this.Height - (s.Bottom - screenLocation.Y));
            overlapY = overlapY > 0 ? overlapY : 0;
            screenLocation.Offset(0, -overlapY);
            int overlapX = (this.Width - (s.Right - screenLocation.X));
            overlapX = overlapX > 0 ? overlapX : 0;
            screenLocation.Offset(-overlapX, 0);

            this.Location = screenLocation;

            this.fadeIn();
            mouseHook.Install();
        }

        #endregion

        #region private helper methods

        private void init() {
            mouseHook = new MouseHook();
            mouseHook.MouseDown += new MouseHookEventHandler(mouseHook_MouseDown);

            this.Opacity = 0;
            this.Visible = false;
        }

        private void fadeIn() {
            // A repeated call while already fading in starts no second timer and leaves the
            // running fade alone.
            if (Fading.In != nowFading) {
                fadeInTimer = new System.Windows.Forms.Timer();
                fadeInTimer.Interval = FadeTimerIntv;
                fadeInTimer.Tick += new EventHandler(fadeIn_Tick);
                nowFading = Fading.In;

                this.Visible = true;
                fadeInTimer.Start();
            }
        }

        private void fadeOut() {
            if (Fading.Out != nowFading) {
                fadeOutTimer = new System.Windows.Forms.Timer();
                fadeOutTimer.Interval = FadeTimerIntv;
                fadeOutTimer.Tick += new EventHandler(fadeOut_Tick);
                nowFading = Fading.Out;

                fadeOutTimer.Start();
            }
        }

        private void fadeIn_Tick(object sender, EventArgs e) {
            if (Fading.In == nowFading) {
                lock (lockObj) {
                    // Steps of 0.09 every 40 ms bring opacity from 0 to maxOpacity in about ten
                    // ticks.
                    this.Opacity += 0.09;
                    if (this.Opacity >= maxOpacity) {
                        this.Opacity = maxOpacity;
                        nowFading = Fading.Not;
                    }
                }
            }
            else {
                // Reached after maxOpacity sets nowFading to Not or after a fade-out begins; each
                // fade creates a fresh timer.
                fadeInTimer.Stop();
            }
        }

        private void fadeOut_Tick(object sender, EventArgs e) {

            if (Fading.Out == nowFading) {
                lock (lockObj) {
                    this.Opacity -= 0.04;
                    if (this.Opacity <= 0) {
                        this.Opacity = 0;
                        nowFading = Fading.Not;
                        // Hidden once fully transparent, so the invisible window no longer sits
                        // over other windows.
                        this.Visible = false;
                    }
                }
            }
            else {
                fadeOutTimer.Stop();
            }
        }

        void mouseHook_MouseDown(object sender, MouseHookEventArgs e) {

            // Clicks inside the popup's bounds leave it open; only outside clicks close it.
            if (!this.Bounds.Contains(new Point(e.X, e.Y))) {
                mouseHook.Uninstall();
                fadeOut();
            }
        }

        #endregion
    }
}
