/*
 * Backs the editor for one logic line. Each property finds the line in the active controller's
 * Logic collection by the ID fixed at construction, then reads or writes it directly with no
 * caching. Writes raise PropertyChanged on this control, while DataContext is the line itself.
 * Construction needs a line with that UniqueIndex to exist, because the lookup uses First and
 * throws when nothing matches.
 */
using System.Windows.Controls;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using ZalriLor.Models;
using System.Linq;

namespace ZalriLor.Controls
{
    /// <summary>
    /// Interaction logic for LogicSequence.xaml
    /// </summary>
    public partial class LogicSequence : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public int ID { get; set; }
        public string LineHexCodeDisplayText
        {
            get
            {
                LogicLine l = Global.ActiveIOController.Logic.First(c => c.UniqueIndex == this.ID);
                // Shows eight uppercase hex digits, zero-padded, so 26 shows as 0000001A.
                return l.HexCode.ToString("X8");
            }
            set
            {
                LogicLine l = Global.ActiveIOController.Logic.First(c => c.UniqueIndex == this.ID);
                // Parses the text as base 16; text that is not valid hex or does not fit a uint
                // throws before anything is written or announced.
                l.HexCode = System.Convert.ToUInt32(value, 16);
                OnPropertyChanged("LineHexCodeDisplayText");
            }

        }
        public bool SettingConst
        {
            get
            {
                LogicLine l = Global.ActiveIOController.Logic.First(c => c.UniqueIndex == this.ID);
                return l.Operator.SettingConst;
            }
            set
            {
                LogicLine l = Global.ActiveIOController.Logic.First(c => c.UniqueIndex == this.ID);
                l.Operator.SettingConst = value;
                OnPropertyChanged("SettingConst");
                // Both names are raised because NotSettingConst is derived from the same flag.
                OnPropertyChanged("NotSettingConst");
            }
        }
        public bool NotSettingConst
        {
            get
            {
                LogicLine l = Global.ActiveIOController.Logic.First(c => c.UniqueIndex == this.ID);
                return !l.Operator.SettingConst;
            }
            set
            {
                this.SettingConst = !value;
            }
        }
        public LogicSequence(int UniqueID)
        {
            Init(UniqueID);       
        }

        public LogicSequence()
        {
            // Binds to the line whose UniqueIndex is 0.
            Init(0);
        }

        private void Init(int UniqueID)
        {
            InitializeComponent();
            // ID must be set before the lookup below, which matches against it.
            this.ID = UniqueID;
            this.DataContext = Global.ActiveIOController.Logic.First(c => c.UniqueIndex == this.ID);
        }
        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
