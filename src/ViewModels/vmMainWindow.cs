/*
 * Backs the main window. It exposes the active controller's hardware settings as hex strings and
 * index selections, and edits the logic list through commands. Two lists are kept in step by
 * position: Global.ActiveIOController.Logic holds LogicLine items, and the view model's Logic
 * holds LogicSequence items that share the same unique index. So every add, copy, delete and move
 * changes both lists at the same position and then renumbers the lines.
 * Global.LastSavedIOController holds a snapshot taken on load, open, save and new context;
 * comparing it with the active controller decides whether to ask before discarding work. Changing
 * the hardware selection or opening a file raises change notices for each dependent binding.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Input;
using System.Linq;
using ZalriLor.Models;
using ZalriLor.Controls;
using ZalriLor.Models.Dal;
using ZalriLor.Models.XML;
using ZalriLor.Interfaces;
namespace ZalriLor.ViewModels
{
    public class vmMainWindow : INotifyPropertyChanged, ZalriLor.Interfaces.IClosing, ZalriLor.Interfaces.ILoaded
    {
        public event PropertyChangedEventHandler PropertyChanged;
        #region Properties
        private string _activefilepath;
        public string ActiveFilePath
        {
            get
            {
                return _activefilepath;
            }
            set
            {
                _activefilepath = value;
                OnPropertyChanged("ActiveFilePath");
            }
        }


        /// <summary>
        /// Cast to int so it can be compared with the line count in CanAdd and CanCopy.
        /// </summary>
        public int MaxLines
        {
            get {
                return (int)(Global.ActiveIOController.Configuration.NumMaxInstructions); }
        }

        private string _statustext;
        public string StatusText
        {
            // The getter wraps the stored text, so setting "Add Complete" reads back as
            // "Status...Add Complete...Ready", and an empty value gives "Status......Ready".
            get { return "Status..." + _statustext + "...Ready"; }
            set { _statustext = value; OnPropertyChanged("StatusText"); }
        }

        public string HWIDAsString
        {
            get
            {
                // Shown as four hex digits, for example 0x1A as "001A".
                return Global.ActiveIOController.Configuration.HWID.ToString("X4"); ;
            }
            set
            {
                if (value == "" || value == null)
                {
                    Global.ActiveIOController.Configuration.HWID = 0;
                }
                else
                {
                    // Parsed as base 16, for example "1A" becomes 26; text that is not hex throws
                    // from Convert before any configuration load runs.
                    Global.ActiveIOController.Configuration.HWID = Convert.ToUInt32(value, 16);
                    // A failure to load the matching configuration is swallowed, which leaves the
                    // new HWID set on the current configuration.
                    try
                    {
                        Global.ActiveIOController.LoadHWConfigFromXML(Global.ActiveIOController.Configuration.HWID);
                    }
                    catch (Exception)
                    {
                        //do nothing for now
                    }
                }
                // The EEPROM address is raised too, so its binding rereads it after the
                // configuration load.
                OnPropertyChanged("EEPromStartAddressAsString");
                OnPropertyChanged("HWIDAsString");
            }

        }

        public string SWIDAsString
        {
            get
            {
                // SWID is nullable, and an unset value shows as empty text.
                if (Global.ActiveIOController.Configuration.SWID.HasValue)
                {
                    return Global.ActiveIOController.Configuration.SWID.Value.ToString("X4");
                }
                else
                {
                    return "";
                }
                
            }
            set
            {
                if (value == "" || value == null)
                {
                    // Clearing the text stores 0 rather than null, so the box then reads back as
                    // "0000".
                    Global.ActiveIOController.Configuration.SWID = 0;
                }
                else
                {
                    Global.ActiveIOController.Configuration.SWID = Convert.ToUInt32(value, 16);
                }
                OnPropertyChanged("SWIDAsString");
            }
        }

        public string EEPromStartAddressAsString
        {
            get {
                return Global.ActiveIOController.Configuration.EEPROMStartAddress.ToString("X4");
            }
            set
            {
                if (value == "" || value == null)
                {
                    Global.ActiveIOController.Configuration.EEPROMStartAddress = 0;
                }
                else
                {
                    Global.ActiveIOController.Configuration.EEPROMStartAddress = Convert.ToUInt32(value, 16);
                }
                OnPropertyChanged("EEPromStartAddressAsString");
            }
        }

        public ObservableCollection<string> AvailableHardware
        {
            get
            {
                // Builds a new list of configuration names on each read.
                var hw = new ObservableCollection<string>();
                foreach(var h in Global.AllHWConfigs.AllHardwareConfigurations)
                {
                    hw.Add(h.Name);
                }

                //stupid hardware dropdown wont be updated until an index
                //change actually happens, even if thats TO 0... ugh!
                if (hw.Count > 0)
                {
                    // Reading this property also sets the selection to the first configuration.
                    // That replaces the active configuration and raises every notice listed in
                    // HardwareSelectedIndex.
                    HardwareSelectedIndex = 0;
                }

                return hw;
            }
        }

        public string ChosenHardware
        {
            get
            {
                return Global.ActiveIOController.Configuration.Name;
            }
        }

        public int HardwareSelectedIndex
        {
            get
            {
                // Gives -1 when the active configuration is not one of the loaded ones.
                return Global.AllHWConfigs.AllHardwareConfigurations.IndexOf(Global.ActiveIOController.Configuration);
            }
            set
            {
                // Swaps the whole configuration, then raises each property that reads from it so
                // every bound control refreshes.
                Global.ActiveIOController.Configuration = Global.AllHWConfigs.AllHardwareConfigurations[value];
                OnPropertyChanged("HWIDAsString");
                OnPropertyChanged("SWIDAsString");
                OnPropertyChanged("EEPromStartAddressAsString");
                OnPropertyChanged("HardwareSelectedIndex");
                OnPropertyChanged("AvailableSourceAddresses");
                OnPropertyChanged("SourceAddressSelectedIndex");
                OnPropertyChanged("AvailableBaudRates");
                OnPropertyChanged("BaudRateSelectedIndex");
                OnPropertyChanged("ChosenHardware");
                OnPropertyChanged("MaxLines");
                
            }
        }

        /// <summary>
        /// These three flags drive control enabling: adding the first line or opening a file locks
        /// the module choice, and deleting the last line unlocks it again.
        /// </summary>
        private bool _ChangeModuleAllowed = true;
        public bool ChangeModuleAllowed
        {
            get
            {
                return _ChangeModuleAllowed;
            }
            set
            {
                _ChangeModuleAllowed = value;
                OnPropertyChanged("ChangeModuleAllowed");
            }
        }

        private bool _AllowChangeAddress = true;
        public bool AllowChangeAddress
        {
            get
            {
                return _AllowChangeAddress;
            }
            set
            {
                _AllowChangeAddress = value;
                OnPropertyChanged("AllowChangeAddress");
            }
        }


        private bool _AllowChangeBaud = true;
        public bool AllowChangeBaud
        {
            get
            {
                return _AllowChangeBaud;
            }
            set
            {
                _AllowChangeBaud = value;
                OnPropertyChanged("AllowChangeBaud");
            }
        }


        public ObservableCollection<string> AvailableSourceAddresses
        {
            get
            {
                var add = new ObservableCollection<string>();
                uint min = Global.ActiveIOController.Configuration.SourceAddressMinimum;
                uint max = Global.ActiveIOController.Configuration.SourceAddressMaximum;
                // Lists every address from minimum to maximum inclusive as two hex digits; a range
                // of 0x80 to 0x82 gives "80", "81", "82".
                for (uint i = min; i <= max; i++)
                {
                    add.Add(i.ToString("X2"));
                }
                return add;
            }
        }
        public int SourceAddressSelectedIndex
        {
            get
            {
                // Matches on the same X2 text, so an address outside the range gives -1.
                return AvailableSourceAddresses.IndexOf(Global.ActiveIOController.SourceAddress.ToString("X2"));
            }
            set
            {
                // Maps the index back to the byte by parsing that list entry as hex.
                Global.ActiveIOController.SourceAddress = Convert.ToByte(AvailableSourceAddresses[value], 16);
                OnPropertyChanged("SourceAddressSelectedIndex");
            }
        }

        public ObservableCollection<string> AvailableBaudRates
        {
            get
            {
                var ABR = new ObservableCollection<string>();
                foreach(var b in Global.ActiveIOController.Configuration.SupportedBaudRates)
                {
                    ABR.Add(b.DisplayName);
                }
                return ABR;
            }
        }
        public int BaudRateSelectedIndex
        {
            get
            {
                // Finds the first supported rate whose byte equals the controller's rate. With no
                // match, FirstOrDefault gives null and IndexOf gives -1 unless the list holds a
                // null entry.
                return Global.ActiveIOController.Configuration.SupportedBaudRates.IndexOf(
                    Global.ActiveIOController.Configuration.SupportedBaudRates.FirstOrDefault(p => p.Value == Global.ActiveIOController.BaudRate));
            }
            set
            {
                Global.ActiveIOController.BaudRate = Global.ActiveIOController.Configuration.SupportedBaudRates[value].Value;
                OnPropertyChanged("BaudRateSelectedIndex");
            }
        }

        /// <summary>
        /// Position of the selected item; the same index addresses both logic lists.
        /// </summary>
        private int _selectedlogicseq;
        public int SelectedLogicSeq
        {
            get
            {
                return _selectedlogicseq;
            }
            set
            {
                _selectedlogicseq = value;
                OnPropertyChanged("SelectedLogicSeq");
            }
        }
        public int NumberOfTotalLogicLines
        {
            get
            {
                // Counts the controller's lines, which the edit methods keep equal to Logic.Count.
                return Global.ActiveIOController.Logic.Count;
            }
        }

        public ObservableCollection<LogicSequence> Logic { get; set; }

        #endregion Properties

        #region ICommand
        private ICommand _addCommand;
        public ICommand AddCommand
        {
            get
            {
                // Each command is created on first read and cached; its can-execute check decides
                // whether the bound control is enabled.
                if (_addCommand == null)
                {
                    _addCommand = new RelayCommand(para => AddLogicSeq(), para => CanAdd());
                }
                return _addCommand;
            }
        }

        private ICommand _deleteCommand;
        public ICommand DeleteCommand
        {
            get
            {
                if (_deleteCommand == null)
                {
                    _deleteCommand = new RelayCommand(para => DeleteLogicSeq(), para => CanDelete());
                }
                return _deleteCommand;
            }
        }

        private ICommand _moveupCommand;
        public ICommand MoveUpCommand
        {
            get
            {
                if (_moveupCommand == null)
                {
                    _moveupCommand = new RelayCommand(para => MoveUpLogicSeq(), para => CanMoveUp());
                }
                return _moveupCommand;
            }
        }

        private ICommand _movedownCommand;
        public ICommand MoveDownCommand
        {
            get
            {
                if (_movedownCommand == null)
                {
                    _movedownCommand = new RelayCommand(para => MoveDownLogicSeq(), para => CanMoveDown());
                }
                return _movedownCommand;
            }
        }

        private ICommand _copyCommand;
        public ICommand CopyCommand
        {
            get
            {
                if (_copyCommand == null)
                {
                    _copyCommand = new RelayCommand(para => CopyLogicSeq(), para => CanCopy());
                }
                return _copyCommand;
            }
        }

        private ICommand _savexmlCommand;
        public ICommand SaveXMLCommand
        {
            get
            {
                if (_savexmlCommand == null)
                {
                    _savexmlCommand = new RelayCommand(para => SaveXML(), para => CanSaveXML());
                }
                return _savexmlCommand;
            }
        }

        private ICommand _openxmlCommand;

        public ICommand OpenXMLCommand
        {
            get
            {
                if (_openxmlCommand == null)
                {
                    _openxmlCommand = new RelayCommand(para => OpenXML(), para => CanOpenXML());
                }
                return _openxmlCommand;
            }
        }


        private ICommand _createNewContext;
        public ICommand createNewContext
        {
            get
            {
                if (_createNewContext == null)
                {
                    _createNewContext = new RelayCommand(para => PerformCreateNewContext(), para => CanCreateNewContext());
                }
                return _createNewContext;
            }
        }

        private void PerformCreateNewContext()
        {
            if(AskToDiscardUserChanges())
            {
                // Snapshots the active controller as last saved and clears its lines. It then
                // replaces the window's data context with a new instance of this class, whose
                // constructor assigns a new active controller.
                Global.LastSavedIOController = new IOController(Global.ActiveIOController);
                Global.ActiveIOController.Logic = new ObservableCollection<LogicLine>();
                App.Current.MainWindow.DataContext = Activator.CreateInstance(this.GetType());
            }

        }

        private bool CanCreateNewContext()
        {
            // A new context is only offered once at least one line exists.
            if(NumberOfTotalLogicLines > 0)
            {
                return true;
            }
            return false;
        }

        #endregion ICommand#

        #region Constructor

        public vmMainWindow()
        {
            // The active controller and Logic both start empty here; the last-saved snapshot is
            // taken later, in OnLoaded.
            Global.ActiveIOController = new IOController();
            Logic = new ObservableCollection<LogicSequence>();
            Global.ActiveIOController = new IOController();
            StatusText = "";
        }

        #endregion Constructor


        private bool CanOpenXML()
        {
            return true;
        }
        private bool CanAdd()
        {
            // Add is allowed while the line count is below the configuration's maximum.
            if (NumberOfTotalLogicLines < MaxLines)
            {
                return true;
            }
            return false;
        }

        private void AddLogicSeq()
        {
            // The same value tags the new LogicLine and its LogicSequence, which ties the pair
            // together.
            int uindex = Global.UniqueID;

            // With no lines yet, the first line is built from the active configuration and
            // selected at index 0.
            if (Logic.Count == 0)
            {
                Global.ActiveIOController.Logic.Add(new LogicLine(null,Global.ActiveIOController.Configuration) { UniqueIndex = uindex});
                var s = new LogicSequence(uindex);
                Logic.Add(s);
                SelectedLogicSeq = Logic.IndexOf(s);

                //only put these here because it's add's responsibility to
                //change the state of the controls... you dont need to 
                //do this for copy 20-21 Apr 2020
                ChangeModuleAllowed = false;
                AllowChangeAddress = true;
                AllowChangeBaud = true;
            }
            else
            {
                // The Where keeps only the entry at the selected index, so this loop runs once, or
                // not at all when the selection is out of range.
                foreach (var selectedlog in Logic.Select((o, i) => new { Index = i, Object = o }).Where(p => p.Index == SelectedLogicSeq).OrderByDescending(p => p.Index))
                {
                    // When the last item is selected the new line is appended; otherwise it is
                    // inserted right after the selection. With three lines and selection 0, the
                    // new pair goes to index 1 and becomes selected.
                    if (selectedlog.Index + 1 == Logic.Count)
                    {
                        //dont ever do this on the selected logicseq 
                        //any new indexes should be +1 of the current
                        Global.ActiveIOController.Logic.Add(new LogicLine() { UniqueIndex = uindex });
                        var newlog = new LogicSequence(uindex);
                        Logic.Add(newlog);

                        //change selected to the new line
                        SelectedLogicSeq = Logic.IndexOf(newlog);
                    }
                    else
                    {
                        //insert after the current
                        Global.ActiveIOController.Logic.Insert(selectedlog.Index + 1, new LogicLine() { UniqueIndex = uindex });
                        var newlog = new LogicSequence(uindex);
                        Logic.Insert(selectedlog.Index + 1, newlog);

                        //change selected
                        SelectedLogicSeq = Logic.IndexOf(newlog);
                    }
                }
            }
            OnPropertyChanged("NumberOfTotalLogicLines");
            StatusText = "Add Complete";
            // Renumbers after each change to the list; every edit method ends with this call.
            LogicLine.UpdateLineNumbers();
        }


        public void DeleteLogicSeq()
        {
            int previousSelectedLogicSeq = SelectedLogicSeq;
            // Relies on CanDelete for a valid index, and removes the pair at the same position
            // from both lists.
            Global.ActiveIOController.Logic.RemoveAt(SelectedLogicSeq);
            Logic.RemoveAt(SelectedLogicSeq);

            // Keeps the same position when an item still sits there, otherwise falls back to 0.
            // Deleting index 1 of three selects the former index 2; deleting index 2 of three
            // selects 0.
            if (previousSelectedLogicSeq < Logic.Count)
            {
                SelectedLogicSeq = previousSelectedLogicSeq;
            }
            else
            {
                SelectedLogicSeq = 0;
            }

            //update the controls that we dont allow to change module if no 
            //logic is present...
            if (Logic.Count == 0)
            {
                ChangeModuleAllowed = true;
                AllowChangeAddress = true;
                AllowChangeBaud = true;
            }

            OnPropertyChanged("NumberOfTotalLogicLines");
            StatusText = "Delete Complete";
            LogicLine.UpdateLineNumbers();
        }

        private bool CanDelete()
        {
            if (SelectedLogicSeq >= 0 && SelectedLogicSeq < Logic.Count)
            {
                return true;
            }
            return false;
        }

        private bool CanCopy()
        {
            // Copy needs a valid selection and room below MaxLines, as Add does.
            if (SelectedLogicSeq >= 0 && SelectedLogicSeq < Logic.Count && NumberOfTotalLogicLines < MaxLines)
            {
                return true;
            }
            return false;
        }



        private void CopyLogicSeq()
        {
            int copyfromindex = SelectedLogicSeq;
            //increment new copy unique id
            int uindex = Global.UniqueID;

            // Built with the copy constructor from the selected line, then given the new unique
            // index.
            var newline = new LogicLine(Global.ActiveIOController.Logic[copyfromindex])
            {
                UniqueIndex = uindex
            };
            // Inserted at the selected position, so the copy lands before the original, which
            // moves down one. With selection 2, the copy sits at 2 and the original at 3.
            Global.ActiveIOController.Logic.Insert(copyfromindex, newline);
            var newmodel = new LogicSequence(uindex);
            Logic.Insert(copyfromindex, newmodel);
            SelectedLogicSeq = Logic.IndexOf(newmodel);

            OnPropertyChanged("NumberOfTotalLogicLines");
            StatusText = "Copy Complete";
            LogicLine.UpdateLineNumbers();
        }

        private bool CanMoveUp()
        {
            // Moving up needs an item above, so index 0 is excluded.
            if (SelectedLogicSeq > 0 && SelectedLogicSeq < Logic.Count)
            {
                return true;
            }
            return false;
        }

        private void MoveUpLogicSeq()
        {
            int oldIndex = SelectedLogicSeq;
            // Both lists move together to keep positions aligned; SelectedLogicSeq itself is not
            // changed here.
            Global.ActiveIOController.Logic.Move(oldIndex, oldIndex - 1);
            Logic.Move(oldIndex, oldIndex - 1);
            StatusText = "Move Up Complete";
            LogicLine.UpdateLineNumbers();
        }


        private bool CanMoveDown()
        {
            // Moving down needs an item below, so the last index is excluded.
            if (SelectedLogicSeq >= 0 && SelectedLogicSeq < Logic.Count - 1)
            {
                return true;
            }
            return false;
        }

        private void MoveDownLogicSeq()
        {
            int oldIndex = SelectedLogicSeq;
            Global.ActiveIOController.Logic.Move(oldIndex, oldIndex + 1);
            Logic.Move(oldIndex, oldIndex + 1);
            StatusText = "Move Down Complete";
            LogicLine.UpdateLineNumbers();
        }

        public  void OpenXML()
        {

            bool abortread = false;
            ecu outputxml = null;

            // Reading goes ahead only if the user accepts discarding unsaved changes; a null
            // result from the reader also aborts.
            if(!AskToDiscardUserChanges())
            {
                abortread = true;
            }else //proceed as normal
            {
                outputxml = MPTXMLReader.ReadOutputFile();
                if(outputxml == null)
                {
                    abortread = true;
                }
            }

            if(!abortread)
            {
                //2019-05-10
                //flip the hwid, taking io box gold 031A to 031D...i dont trust this but whatever
                if(outputxml.hwid == "031A")
                {
                    outputxml.hwid = "031D";
                }

                //set the ucprog xml
                Global.ActiveIOController.OutputXML = outputxml;

                //load in the ucprog
                Global.ActiveIOController.LoadFromOutputXML();

                //clear logic and load in the new logic
                this.Logic.Clear();
                // Rebuilds the view list from the loaded lines, reusing each line's unique index
                // so the pairs match.
                foreach (var l in Global.ActiveIOController.Logic)
                {
                    this.Logic.Add(new LogicSequence(l.UniqueIndex));
                }

                //select the first operator to have something set
                if (this.Logic.Count > 0)
                {
                    this.SelectedLogicSeq = 0;
                }

                // All settings came from the file, so each dependent binding is raised again.
                OnPropertyChanged("NumberOfTotalLogicLines");
                OnPropertyChanged("HWIDAsString");
                OnPropertyChanged("SWIDAsString");
                OnPropertyChanged("EEPromStartAddressAsString");
                OnPropertyChanged("HardwareSelectedIndex");
                OnPropertyChanged("AvailableSourceAddresses");
                OnPropertyChanged("SourceAddressSelectedIndex");
                OnPropertyChanged("AvailableBaudRates");
                OnPropertyChanged("BaudRateSelectedIndex");
                OnPropertyChanged("MaxLines");
                // The newly loaded state becomes the saved state, so closing straight away does
                // not prompt.
                Global.LastSavedIOController = new IOController(Global.ActiveIOController);

                //2020-04-20 - the module can't be changed after an open, the address
                //and baud rate still can
                ChangeModuleAllowed = false;
                AllowChangeAddress = true;
                AllowChangeBaud = true;

                StatusText = "Open Complete";
                LogicLine.UpdateLineNumbers();
            }
            else
            {
                StatusText = "Open Aborted";
            }
        }

        public  void SaveXML()
        {
            // Pushes the current controller state into its output XML before writing.
            Global.ActiveIOController.UpdateOutputXML();

            //2020-04-20 - here we only do the save if it's allowed... just so we can 
            //return the proper text message on the toolbar
            if(MPTXMLWriter.WriteFile(Global.ActiveIOController.OutputXML))
            {
                Global.LastSavedIOController = new IOController(Global.ActiveIOController);//update our comparison state              
                StatusText = "Save Complete";
            }else
            {
                // The snapshot is left untouched on failure, so unsaved changes still prompt
                // later.
                StatusText = "Save Aborted";
            }


        }

        private bool CanSaveXML()
        {
            // Save is enabled only while the controller reports itself valid.
            if(!Global.ActiveIOController.ValidController)
            {
                return false;
            }
            return true;
        }



        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public bool OnClosing()
        { 
            // Returns true when closing may go ahead, either because nothing changed or because
            // the user agreed to discard.
            return AskToDiscardUserChanges();
        }


        private bool AskToDiscardUserChanges()
        {
            return AskToDiscardUserChanges(Global.ActiveIOController, Global.LastSavedIOController);
        }

        private bool AskToDiscardUserChanges(IOController A, IOController B)
        {
            //shortcuts -the actives are equal to the lasts or theres no logic
            //- in the controls yet so theres nothing to discard
            if (A.Equals(B) || Logic.Count == 0)
            {
                return true;
            }
            else //actives not equal to lasts and we have logic lines
            {
                if (MessageBox.Show("Do you want to discard your changes?", "Discard Changes?", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

        }

        public void OnLoaded()
        {
            //this is where we can safely fill in the last saved state because the 
            //window's been loaded
            Global.LastSavedIOController = new IOController(Global.ActiveIOController);
        }
    }
}
