namespace CoolCursorsSetup
{
    // What to install and how. Installer.Defaults fills it for a quick install; the custom page
    // changes it from its toggles. PinWorked is the installer's answer, not a choice.
    internal sealed class Options
    {
        public string Folder;
        public bool Desktop = true;
        public bool StartMenu = true;
        public bool Pin;
        public bool Launch = true;
        public bool Startup;
        public bool EffectOn;
        public bool Saver;
        public bool Popups = true;
        public bool Tray = true;
        public bool PinWorked;
    }
}
