using System;
using System.ComponentModel;

namespace Dravaro.VideoMaster
{
    /// <summary>
    /// One ffmpeg target format; saved in settings through XmlSerializer as part of an
    /// EncodeTargetFormatList.
    /// </summary>
    public class EncodeTargetFormat : INotifyPropertyChanged
    {
        private Guid id;
        private string name;
        private string parameters;
        private string extension;
        private bool isDefault;

        /// <summary>
        /// Each built-in format gets a new Guid whenever the defaults are built.
        /// </summary>
        public Guid ID
        {
            get { return id; }
            set { id = value; NotifyPropertyChanged("ID"); }
        }

        public string Name
        {
            get { return name; }
            set { name = value; NotifyPropertyChanged("Name"); }
        }

        /// <summary>
        /// The ffmpeg options, e.g. "-vcodec mpeg4 -qscale 5".
        /// </summary>
        public string Parameters
        {
            get { return parameters; }
            set { parameters = value; NotifyPropertyChanged("Parameters"); }
        }

        public string Extension
        {
            get { return extension; }
            set { extension = value; NotifyPropertyChanged("Extension"); }
        }

        /// <summary>
        /// The list's GetDefault returns the format with this flag and throws when none has it.
        /// </summary>
        public bool IsDefault
        {
            get { return isDefault; }
            set { isDefault = value; NotifyPropertyChanged("IsDefault"); }
        }

        #region Implementation of INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The name must match the property exactly, or bound controls will not refresh.
        /// </summary>
        private void NotifyPropertyChanged(string info)
        {
            // No handlers are attached until something binds to or listens on this object.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion
    }
}
