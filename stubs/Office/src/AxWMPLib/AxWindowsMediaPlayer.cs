// Stand-in for the Windows Media Player ActiveX control wrapper (AxWMPLib).
using System.ComponentModel;

namespace AxWMPLib
{
    public class AxWindowsMediaPlayer : System.Windows.Forms.Control, ISupportInitialize
    {
        /// <summary>The player settings.</summary>
        public class Settings
        {
            public bool autoStart { get; set; } = true;
        }

        public Settings settings { get; } = new Settings();
        /// <summary>The media file or address that is loaded (and played when settings.autoStart).</summary>
        public string URL { get; set; } = string.Empty;

        public void BeginInit() { }
        public void EndInit() { }
    }
}
