/*
 * Holds one camera's name, host, port and manual flag, and raises PropertyChanged on edits so
 * bound views refresh. Two read-only display strings are built from host and port, and the host
 * and port setters announce them as well, since the display strings have no setters of their own.
 * Equality compares the four stored values through Compare, which ==, != and Equals share;
 * UpdateTime takes no part in it.
 */
namespace WifiCam {
    using System;
    using System.ComponentModel;
    using System.Windows;

    public partial class CameraSetting : INotifyPropertyChanged {
        public virtual event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(String info) {
            // With no handlers attached nothing is raised, which is the case while the
            // constructors run.
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        private string _cameraName;
        private string _cameraURL;
        private int _cameraPort;

        public CameraSetting() {
            InitializeInstanceFields();
            cameraName = "";
            cameraURL = "";
            cameraPort = 80;
            // With the default port of 80, the display strings leave the port out.
            isManual = true;
        }

        public CameraSetting(string name, string url, int port, bool is_manual) {
            InitializeInstanceFields();
            cameraName = name;
            cameraURL = url;
            isManual = is_manual;
            cameraPort = port;
        }

        public string cameraName {
            get { return _cameraName; }
            set {
                _cameraName = value;
                NotifyPropertyChanged("cameraName");
            }
        }
        public string cameraURL {
            get { return _cameraURL; }
            set {
                _cameraURL = value;
                NotifyPropertyChanged("cameraURL");
                // The derived display strings change with the host, so their bindings are told as
                // well.
                NotifyPropertyChanged("listDispCameraURL");
                NotifyPropertyChanged("dialogDispCameraURL");
            }
        }
        public string listDispCameraURL {
            get {
                if (cameraPort == 80) {
                    return string.Format("(http://{0}/)", cameraURL);
                } else {
                    return string.Format("(http://{0}:{1}/)", cameraURL, cameraPort);
                }
            }
        }
        public string dialogDispCameraURL {
            get {
                if (cameraPort == 80) {
                    return string.Format("http://{0}/", cameraURL);
                } else {
                    return string.Format("http://{0}:{1}/", cameraURL, cameraPort);
                }
            }
        }

        public int cameraPort {
            get { return _cameraPort; }
            set {
                _cameraPort = value;
                NotifyPropertyChanged("cameraPort");
                NotifyPropertyChanged("listDispCameraURL");
                NotifyPropertyChanged("dialogDispCameraURL");
            }
        }

        private bool _isManual;
        public bool isManual {
            get { return _isManual; }
            // Unlike the other setters, this one raises no PropertyChanged.
            set { _isManual = value; }
        }

        public static bool operator ==(CameraSetting s1, CameraSetting s2) {
            return Compare(s1, s2);
        }

        public static bool operator !=(CameraSetting s1, CameraSetting s2) {
            return !Compare(s1, s2);
        }

        public static bool Compare(CameraSetting s1, CameraSetting s2) {
            bool res = false;
            // Casting to object compares references, so the overloaded == is not re-entered. Two
            // nulls are equal; one null is not.
            if ((object)s1 == null || (object)s2 == null) {
                res = ((object)s1 == null && (object)s2 == null);
            } else {
                res = ((s1.cameraName == s2.cameraName) &&
                        (s1.cameraURL == s2.cameraURL) &&
                        (s1.cameraPort == s2.cameraPort) &&
                        (s1.isManual == s2.isManual));
            }
            return res;
        }

        public override bool Equals(object obj) {
            if (!(obj is CameraSetting)) {
                return false;
            }
            // Here == calls the overloaded operator, so it compares values through Compare.
            return (this == (CameraSetting)obj);
        }

        public override int GetHashCode() {
            int res;
            int p = cameraPort;
            bool m = isManual;
            // Combines the same four values that Compare uses, so equal settings hash alike.
            res = cameraName.GetHashCode()
                ^ cameraURL.GetHashCode()
                ^ p.GetHashCode()
                ^ m.GetHashCode();
            return res;
        }

        /// <summary>
        /// XmlSerializer skips UpdateTime, and equality and hashing ignore it.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public long UpdateTime;

        /// <summary>
        /// Lets callers raise change notices for isRegistered and isSelected whenever they decide
        /// those values have changed.
        /// </summary>
        public void NotifyIsRegisteredChanged() {
            NotifyPropertyChanged("isRegistered");
        }
        public void NotifyIsSelectedChanged() {
            NotifyPropertyChanged("isSelected");
        }

        /// <summary>
        /// Both constructors call this first, so UpdateTime starts at 0.
        /// </summary>
        private void InitializeInstanceFields() {
            UpdateTime = 0;
        }
    }
}
