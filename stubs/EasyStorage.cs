// STAND-IN for EasyStorage, the XNA save-device library, which no registry serves. A small
// working replacement with only the members the game calls: real files at
// <root>/<container>/<file>, the root from BIBZ_SAVE_DIR, else a Bibz folder under the user's
// local application data. There is one device; PromptForDevice selects it on the next Update.
// There is no selector to cancel and no device to pull out, so those two events never fire.
using System;
using System.IO;
using Microsoft.Xna.Framework;

namespace EasyStorage
{
    public interface IAsyncSaveDevice
    {
        bool IsReady { get; }
        bool FileExists(string containerName, string fileName);
        void Load(string containerName, string fileName, Action<Stream> loadAction);
        void SaveAsync(string containerName, string fileName, Action<Stream> saveAction);
    }

    public enum SaveDeviceEventResponse { Nothing, Prompt, Force }

    public class SaveDeviceEventArgs : EventArgs
    {
        public SaveDeviceEventResponse Response { get; set; }
    }

    public abstract class SaveDevice : GameComponent, IAsyncSaveDevice
    {
        private bool promptPending;

        public event EventHandler<SaveDeviceEventArgs> DeviceSelectorCanceled;
        public event EventHandler<SaveDeviceEventArgs> DeviceDisconnected;
        public event EventHandler DeviceSelected;

        protected SaveDevice() : base(null) { }

        public bool IsReady { get; private set; }

        public void PromptForDevice()
        {
            promptPending = true;
        }

        public override void Update(GameTime gameTime)
        {
            if (promptPending)
            {
                promptPending = false;
                IsReady = true;
                if (DeviceSelected != null)
                    DeviceSelected(this, EventArgs.Empty);
            }
        }

        private static string PathOf(string containerName, string fileName)
        {
            string root = Environment.GetEnvironmentVariable("BIBZ_SAVE_DIR");
            if (string.IsNullOrEmpty(root))
                root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Bibz");
            return Path.Combine(root, containerName, fileName);
        }

        public bool FileExists(string containerName, string fileName)
        {
            return File.Exists(PathOf(containerName, fileName));
        }

        public void Load(string containerName, string fileName, Action<Stream> loadAction)
        {
            using (FileStream stream = File.OpenRead(PathOf(containerName, fileName)))
                loadAction(stream);
        }

        public void SaveAsync(string containerName, string fileName, Action<Stream> saveAction)
        {
            string path = PathOf(containerName, fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (FileStream stream = File.Create(path))
                saveAction(stream);
        }
    }

    public class SharedSaveDevice : SaveDevice
    {
    }
}
