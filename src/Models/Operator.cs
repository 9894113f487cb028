using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using System.Xml.Schema;
using ZalriLor.Interfaces;

namespace ZalriLor.Models
{
    /// <summary>
    /// Holds the operator settings that drive which form controls are shown. Equals compares every
    /// property, UniqueID included.
    /// </summary>
    public class Operator : INotifyPropertyChanged, IEquatable<Operator>
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public OperatorType Type { get; set; }

        public string DescriptiveKey
        {
            get;
            set;
        }

        public string VerboseDescription
        {
            get; set;
        }

        public bool UsingB { get; set; }//this property determines what form we're going to display..


        //2019-05-13
        public bool SettingConst { get; set; }//this one will determine bButton/bLabel/bTextbox visibility
        /// <summary>
        /// Inverse of SettingConst for binding. Both properties write the same flag, and neither
        /// raises PropertyChanged.
        /// </summary>
        public bool NotSettingConst
        {
            get
            {
                return !SettingConst;
            }
            set
            {
                SettingConst = !value;
            }
        }

        //2019-05-13
        public bool UsingBVarAndIndex { get; set; }//this one determines stackVarAndIndex or labelConstantDescription
        /// <summary>
        /// Inverse of UsingBVarAndIndex; both write the same flag.
        /// </summary>
        public bool NotUsingBVarAndIndex
        {
            get
            {
                return !UsingBVarAndIndex;
            }
            set
            {
                UsingBVarAndIndex = !value;
            }
        }

        //2019-05-13
        public bool UsingBValue { get; set; }//this one determines investible option or const
        /// <summary>
        /// Inverse of UsingBValue; both write the same flag.
        /// </summary>
        public bool NotUsingBValue
        {
            get
            {
                return !UsingBValue;
            }
            set
            {
                UsingBValue = !value;
            }
        }

        //2020-04-20
        public int UniqueID { get; set; }


        public Operator()
        {

        }

        /// <summary>
        /// UniqueID is not copied, so the copy keeps 0. It differs under Equals from any source
        /// with a non-zero UniqueID until one is assigned.
        /// </summary>
        public Operator(Operator Op)
        {
            this.Type = Op.Type;
            this.DescriptiveKey = Op.DescriptiveKey;
            this.VerboseDescription = Op.VerboseDescription;
            this.UsingB = Op.UsingB;
            this.SettingConst = Op.SettingConst;
            this.UsingBVarAndIndex = Op.UsingBVarAndIndex;
            this.UsingBValue = Op.UsingBValue;

            //note this - when we call copy constructor, we don't copy the unique id...
            //because we're not sure that we need to do this.. we just need to make sure to set
            //unique id to something when we create a new logic line based on a copy of another
        }


        protected  void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// other must not be null, because it is dereferenced at once.
        /// </summary>
        public bool Equals(Operator other)
        {
            if (this.DescriptiveKey != other.DescriptiveKey)
            {
                return false;
            }

            if(this.Type != other.Type)
            {
                return false;
            }

            if (this.VerboseDescription != other.VerboseDescription)
            {
                return false;
            }
         
            if (this.UsingB != other.UsingB)
            {
                return false;
            }
            if (this.SettingConst != other.SettingConst)
            {
                return false;
            }
            if (this.UsingBVarAndIndex != other.UsingBVarAndIndex)
            {
                return false;
            }
            if (this.UsingBValue != other.UsingBValue)
            {
                return false;
            }

            // Two operators with identical settings are still unequal when their UniqueIDs differ.
            if(this.UniqueID != other.UniqueID)
            {
                return false;
            }

            return true;

        }
    }
}
