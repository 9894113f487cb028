using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using ZalriLor.Interfaces;

namespace ZalriLor.Models
{
    /// <summary>
    /// One controller logic line. The operator, type, index, shift and constant setters rebuild
    /// HexCode from the fields. Assigning HexCode directly does not decode it back into the fields;
    /// LoadFromHexCode does that.
    /// </summary>
    public class LogicLine : INotifyPropertyChanged, IEquatable<LogicLine>
    {
        /// <summary>
        /// Default array size used to limit A, B, and C array size.
        /// </summary>
        public const int DEFAULT_ARRAY_SIZE = 64;

        /// <summary>
        /// The maximum number of bits that can be rotated.
        /// </summary>
        public const int MAX_SHIFT_ROTATE = 15;

        #region Private Members
        private string _comment;
        private string _lineNumber;
        private int _numbitstoshift;
        private int _phyArraySize;
        private int _canArraySize;
        private int _tempArraySize;
        private int _paramArraySize;

        private uint _hexcode;

        private VariableArrayType _avariabletype;
        private int _aindex;
        private VariableArrayType _bvariabletype;
        private int _bindex;
        private VariableArrayType _cvariabletype;
        private int _cindex;
        private Operator _operator;
        private bool _isNOTOperation;
        private bool _valueAs1;
        private bool _valueAs2;
        private UInt16 _constsetvalue;
        #endregion

        #region Public Events
        /// <summary>
        /// Notifies the UI when a change occurs to the logic line.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Public Properties
        /// <summary>
        /// A list of all available indicies for the selected array type.
        /// </summary>
        public ObservableCollection<int> AvailableIndicies { get; set; }
        /// <summary>
        /// A list of available indicies for the A variable.
        /// </summary>
        public ObservableCollection<int> ATypeAvailableIndicies { get; set; }
        /// <summary>
        /// A list of available indicies for the B variable.
        /// </summary>
        public ObservableCollection<int> BTypeAvailableIndicies { get; set; }
        /// <summary>
        /// A list of available indicies for the C variable.
        /// </summary>
        public ObservableCollection<int> CTypeAvailableIndicies { get; set; }

        /// <summary>
        /// List of possible operators.
        /// </summary>
        public ObservableCollection<Operator> Operators
        {
            // This is a shared global list, so assigning here replaces the operator list for every
            // line, not just this one.
            get { return Global.Operators; }
            set { Global.Operators = value; }
        }

        /// <summary>
        /// The text comment field for the logic.
        /// </summary>
        public string Comment
        {
            get
            {
                return _comment;
            }
            set
            {
                _comment = value;
                OnPropertyChanged("Comment");
            }
        }
        /// <summary>
        /// The line number of the logic.
        /// </summary>
        public string LineNumber
        {
            get { return _lineNumber; }
            set
            {
                _lineNumber = value;
                OnPropertyChanged("LineNumber");
            }
        }
        /// <summary>
        /// The number of bits to shift or rotate the B variable.
        /// </summary>
        public string NumBitsToShift
        {
            get { return _numbitstoshift.ToString(); }
            set
            {
                string newvalue = value;

                // Empty text counts as 0. Text containing anything but digits is ignored, with no
                // change and no notification. Digit strings beyond the int range make
                // Convert.ToInt32 throw OverflowException.
                if (newvalue == "")
                {
                    newvalue = "0";
                }

                if (EntryIsNumberOnly(newvalue.ToString()))
                {
                    int result = Convert.ToInt32(newvalue);
                    int bindex = BIndex;
                    if (result < 0)
                    {
                        result = 0;
                    }

                    // The count is clamped to 0..15, so "20" is stored as 15.
                    if (result > MAX_SHIFT_ROTATE)
                    {
                        result = MAX_SHIFT_ROTATE;
                    }

                    _numbitstoshift = result;

                    // BIndex is passed by ref and can be rewritten from the shift count. It is
                    // then reassigned through its setter so the B and constant rules rerun before
                    // the code is rebuilt.
                    OperatorHelper.UpdateBIndexFromShiftValue(this.Operator, _numbitstoshift, ref bindex);
                    BIndex = bindex;

                    HandleNotUsingB();
                    HandleConstSet();
                    HexCode = CalculateLineHexCode();
                    OnPropertyChanged("NumBitsToShift");
                }
            }
        }
        /// <summary>
        /// The Unique Index is used to preserve the path to the logic line for navigation purposes.
        /// </summary>
        public int UniqueIndex { get; set; }
        #region Hardware Configuration
        /// <summary>
        /// This rebuilds all three index lists from the physical size, whatever the current A, B
        /// and C types. The other size setters only store their value; their lists are rebuilt when
        /// a variable type is next assigned.
        /// </summary>
        public int PhyArraySize
        {
            get
            {
                return _phyArraySize;
            }
            set
            {
                _phyArraySize = value;
                UpdateATypeAvailableIndicies(_phyArraySize);
                UpdateBTypeAvailableIndicies(_phyArraySize);
                UpdateCTypeAvailableIndicies(_phyArraySize);
                OnPropertyChanged("ATypeAvailableIndicies");
                OnPropertyChanged("BTypeAvailableIndicies");
                OnPropertyChanged("CTypeAvailableIndicies");
            }
        }
        public int CanArraySize
        {
            get
            {
                return _canArraySize;
            }
            set
            {
                _canArraySize = value;
            }
        }
        public int TempArraySize
        {
            get
            {
                return _tempArraySize;
            }
            set
            {
                _tempArraySize = value;
            }
        }
        public int ParamArraySize
        {
            get
            {
                return _paramArraySize;
            }
            set
            {
                _paramArraySize = value;
            }
        }
        #endregion
        #region Hex Code Operations
        /// <summary>
        /// The hex representation of the logic line.
        /// </summary>
        public uint HexCode
        {
            get { return _hexcode; }
            set
            {
                // Only the raw code is stored; the operator, types and indexes stay as they are.
                _hexcode = value;
                OnPropertyChanged("HexCode");
                OnPropertyChanged("HexCodeAsString");
            }
        }
        /// <summary>
        /// A string representation of the hex code for the logic line.
        /// </summary>
        public string HexCodeAsString
        {
            get
            {
                // The text is always eight upper-case hex digits, for example 0x00850102 shows as
                // "00850102".
                return HexCode.ToString("X8");
            }
            set
            {
                // A 0x prefix is optional. Other text makes Convert.ToUInt32 throw
                // FormatException, and values over 32 bits throw OverflowException.
                HexCode = Convert.ToUInt32(value, 16);
            }
        }
        #endregion
        #region A Variable Operations
        /// <summary>
        /// Type of the variable of A.
        /// </summary>
        public VariableArrayType AVariableType
        {
            get
            {
                return _avariabletype;
            }
            set
            {
                _avariabletype = value;
                HexCode = CalculateLineHexCode();
                OnPropertyChanged("ADisplayText");
                OnPropertyChanged("AVariableType");

                // The index list follows the array size for the new type. A size that is still
                // zero gives an empty list.
                switch (_avariabletype)
                {
                    case VariableArrayType.Physical:
                        UpdateATypeAvailableIndicies(_phyArraySize);
                        break;
                    case VariableArrayType.Temp:
                        UpdateATypeAvailableIndicies(_tempArraySize);
                        break;
                    case VariableArrayType.CAN:
                        UpdateATypeAvailableIndicies(_canArraySize);
                        break;
                    case VariableArrayType.Params:
                        UpdateATypeAvailableIndicies(_paramArraySize);
                        break;
                }
                OnPropertyChanged("ATypeAvailableIndicies");
            }
        }
        /// <summary>
        /// Index of the variable in A.
        /// </summary>
        public int AIndex
        {
            get
            {
                return _aindex;
            }
            set
            {
                _aindex = value;
                // The B and constant rules run before encoding, so the stored code already
                // includes any B or C values they force.
                HandleNotUsingB();
                HandleConstSet();
                HexCode = CalculateLineHexCode();

                OnPropertyChanged("ADisplayText");
                OnPropertyChanged("AIndex");
            }
        }
        /// <summary>
        /// Text of the display for the A variable.
        /// </summary>
        public string ADisplayText
        {
            get
            {
                // Global.ActiveIOController must be set. If no variable matches this type and
                // index, or the match is described as "NOT SUPPORTED", the text is blank.
                IVariable Variable =
                    Global.ActiveIOController.Configuration.Variables.FirstOrDefault(x => x.VariableType == AVariableType && x.Index == AIndex);
                if (Variable == null)
                {
                    return "";
                }
                else
                {
                    if (Variable.Description == "NOT SUPPORTED")
                    {
                        return "";
                    }
                    else
                    {
                        return Variable.Description;
                    }
                }
            }
        }
        #endregion
        #region B Variable Operations
        /// <summary>
        /// Type of the variable of B.
        /// </summary>
        public VariableArrayType BVariableType
        {
            get
            {
                return _bvariabletype;
            }
            set
            {
                _bvariabletype = value;
                HexCode = CalculateLineHexCode();
                OnPropertyChanged("BDisplayText");
                OnPropertyChanged("BVariableType");

                switch (_bvariabletype)
                {
                    case VariableArrayType.Physical:
                        UpdateBTypeAvailableIndicies(_phyArraySize);
                        break;
                    case VariableArrayType.Temp:
                        UpdateBTypeAvailableIndicies(_tempArraySize);
                        break;
                    case VariableArrayType.CAN:
                        UpdateBTypeAvailableIndicies(_canArraySize);
                        break;
                    case VariableArrayType.Params:
                        UpdateBTypeAvailableIndicies(_paramArraySize);
                        break;
                }
                OnPropertyChanged("BTypeAvailableIndicies");
            }
        }
        /// <summary>
        /// Index of the variable in B.
        /// </summary>
        public int BIndex
        {
            get
            {
                return _bindex;
            }
            set
            {
                _bindex = value;
                // HandleNotUsingB runs afterwards, so with an operator that does not use B the
                // index is forced straight back to 0 on the Physical array.
                HandleNotUsingB();
                HandleConstSet();
                HexCode = CalculateLineHexCode();

                OnPropertyChanged("BDisplayText");
                OnPropertyChanged("BIndex");
            }
        }
        /// <summary>
        /// Text of the display for the B variable.
        /// </summary>
        public string BDisplayText
        {
            get
            {
                // The lookup and blank-text rules are the same as in ADisplayText.
                IVariable Variable =
                    Global.ActiveIOController.Configuration.Variables.FirstOrDefault(x => x.VariableType == BVariableType && x.Index == BIndex);
                if (Variable == null)
                {
                    return "";
                }
                else
                {
                    if (Variable.Description == "NOT SUPPORTED")
                    {
                        return "";
                    }
                    else
                    {
                        return Variable.Description;
                    }
                }
            }
        }
        #endregion
        #region C Variable Operations
        /// <summary>
        /// Type of the variable of C.
        /// </summary>
        public VariableArrayType CVariableType
        {
            get
            {
                return _cvariabletype;
            }
            set
            {
                _cvariabletype = value;
                HexCode = CalculateLineHexCode();
                OnPropertyChanged("CDisplayText");
                OnPropertyChanged("CVariableType");

                switch (_cvariabletype)
                {
                    case VariableArrayType.Physical:
                        UpdateCTypeAvailableIndicies(_phyArraySize);
                        break;
                    case VariableArrayType.Temp:
                        UpdateCTypeAvailableIndicies(_tempArraySize);
                        break;
                    case VariableArrayType.CAN:
                        UpdateCTypeAvailableIndicies(_canArraySize);
                        break;
                    case VariableArrayType.Params:
                        UpdateCTypeAvailableIndicies(_paramArraySize);
                        break;
                }
                OnPropertyChanged("CTypeAvailableIndicies");
            }
        }
        /// <summary>
        /// Index of the variable in C.
        /// </summary>
        public int CIndex
        {
            get
            {
                return _cindex;
            }
            set
            {
                _cindex = value;
                // With a const-setting operator, HandleConstSet immediately replaces this value
                // with AIndex.
                HandleNotUsingB();
                HandleConstSet();
                HexCode = CalculateLineHexCode();

                OnPropertyChanged("CDisplayText");
                OnPropertyChanged("CIndex");
            }
        }
        /// <summary>
        /// Text of the display for the C variable.
        /// </summary>
        public string CDisplayText
        {
            get
            {
                // The lookup and blank-text rules are the same as in ADisplayText.
                IVariable Variable =
                    Global.ActiveIOController.Configuration.Variables.FirstOrDefault(x => x.VariableType == CVariableType && x.Index == CIndex);
                if (Variable == null)
                {
                    return "";
                }
                else
                {
                    if (Variable.Description == "NOT SUPPORTED")
                    {
                        return "";
                    }
                    else
                    {
                        return Variable.Description;
                    }
                }
            }
        }
        #endregion
        #region Operator Operations

        /// <summary>
        /// Operation to perform.
        /// </summary>
        public Operator Operator
        {
            get { return _operator; }
            set
            {
                //Store off BIndex
                int bindex = BIndex;
                // The operator is stored before BIndex is reassigned, because the BIndex setter
                // and CalculateLineHexCode both read it.
                _operator = value;
                OperatorHelper.UpdateBIndexFromShiftValue(_operator, _numbitstoshift, ref bindex);
                BIndex = bindex;

                // The rules run in this order: NOT flag, then B cleared when unused, then B and C
                // copied from A. When both B rules apply, the constant rule wins.
                HandleNOTOperation();
                HandleNotUsingB();
                HandleConstSet();
                HexCode = CalculateLineHexCode();
                OnPropertyChanged("Operator");
            }
        }
        /// <summary>
        /// Is the logic line a NOT operator.
        /// </summary>
        public bool IsNOTOperation
        {
            get
            {
                return _isNOTOperation;
            }

            set
            {
                // This only stores the flag; it raises no notification and does not touch the
                // code. HandleNOTOperation overwrites it on every operator change.
                _isNOTOperation = value;
            }
        }
        /// <summary>
        /// Option to display if the current operator is a NOT type
        /// </summary>
        public enumNOTOperationOptions ChosenNOTOperation
        {
            get => _ChosenNOTOperation;

            set
            {
                _ChosenNOTOperation = value;
                // bit16 selects B index 1; every other choice, No_OP included, selects index 0. B
                // is always moved to the Temp array.
                if (ChosenNOTOperation == enumNOTOperationOptions.bit16)
                {
                    BIndex = 1;
                }
                else
                {
                    BIndex = 0;
                }
                BVariableType = VariableArrayType.Temp;
            }
        }

        private enumNOTOperationOptions _ChosenNOTOperation = enumNOTOperationOptions.No_OP;

        public bool ValueAs1
        {
            get
            {
                return _valueAs1;
            }
            set
            {
                _valueAs1 = value;
                // Clearing the flag leaves B untouched; only setting it forces Temp index 0.
                if (_valueAs1)
                {
                    BIndex = 0;
                    BVariableType = VariableArrayType.Temp;
                }
            }
        }
        public bool ValueAs2
        {
            get
            {
                return _valueAs2;
            }
            set
            {
                _valueAs2 = value;
                // Clearing the flag leaves B untouched; only setting it forces Temp index 1.
                if (_valueAs2)
                {
                    BIndex = 1;
                    BVariableType = VariableArrayType.Temp;
                }
            }
        }
        /// <summary>
        /// Const value to set to C.
        /// </summary>
        public string ConstSetValue
        {
            get { return _constsetvalue.ToString(); }
            set
            {
                string newvalue = value;

                // Empty text counts as 0 and non-digit text is ignored. Values above 65535 make
                // Convert.ToUInt16 throw OverflowException. Unlike the index setters, this does
                // not rerun the B and constant rules.
                if (newvalue == "")
                {
                    newvalue = "0";
                }

                if (EntryIsNumberOnly(newvalue.ToString()))
                {
                    _constsetvalue = Convert.ToUInt16(newvalue);
                    HexCode = CalculateLineHexCode();
                    OnPropertyChanged("ConstSetValue");
                }

            }
        }
        #endregion
        #endregion
        #region Constructors / Initializors
        /// <summary>
        /// Initializes a new instance of the <see cref="LogicLine"/> class.
        /// Used to clone an instance of an existing logic line.
        /// </summary>
        /// <param name="Line">LogicLine which contains the necessary information to clone.</param>
        public LogicLine(LogicLine Line)
        {
            //In this case I can't figure out HW config from the logic line
            // Need to use the default HW config as a result.
            HardwareConfiguration DefaultConfig = new HardwareConfiguration()
            {
                PhyArraySize = 64,
                CanArraySize = 64,
                TempArraySize = 64,
                ParamArraySize = 64
            };

            InitializeNewLogicLine(Line, DefaultConfig);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LogicLine"/> class.
        /// Used to clone an instance of an existing logic line.
        /// </summary>
        /// <param name="Line">LogicLine which contains the necessary information to clone.</param>
        /// <param name="HWConfig">The hardware configuration to use for the array sizes.</param>
        public LogicLine(LogicLine Line, HardwareConfiguration HWConfig)
        {
            InitializeNewLogicLine(Line, HWConfig);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LogicLine"/> class.
        /// </summary>
        public LogicLine()
        {
            // Global.ActiveIOController must be set, because its configuration supplies the array
            // sizes.
            InitializeNewLogicLine(null, Global.ActiveIOController.Configuration);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LogicLine"/> class.
        /// Used to create a new instance and initialize it with an existing logic line.
        /// </summary>
        /// <param name="Line">The logic line to initialize to. (Optional)</param>
        /// <param name="HWConfig">The hardware configuration to use when setting to this logic line.</param>
        private void InitializeNewLogicLine(LogicLine Line, HardwareConfiguration HWConfig)
        {
            //Handle the setting of array size to the correct configuration.
            PhyArraySize = (int)HWConfig.PhyArraySize;
            // Sizes are applied first. PhyArraySize builds all three lists from the physical size,
            // and each type setter below rebuilds its list from the size of its own array.
            CanArraySize = (int)HWConfig.CanArraySize;
            TempArraySize = (int)HWConfig.TempArraySize;
            ParamArraySize = (int)HWConfig.ParamArraySize;

            // After the sizes, Operator is always assigned first, because every other setter reads
            // it through CalculateLineHexCode or the B and constant rules. A clone's operator is
            // looked up by DescriptiveKey in the shared list; First throws if that key is missing.
            if (Line != null)
            {
                //Clone the logic value
                Operator = Operators.First(p => p.DescriptiveKey == Line.Operator.DescriptiveKey);
                AVariableType = Line.AVariableType;
                AIndex = Line.AIndex;
                BVariableType = Line.BVariableType;
                BIndex = Line.BIndex;
                CVariableType = Line.CVariableType;
                CIndex = Line.CIndex;
                ConstSetValue = Line.ConstSetValue;
                // This follows BIndex because its setter can rewrite BIndex from the shift count.
                NumBitsToShift = Line.NumBitsToShift;
                Comment = Line.Comment;

                // The NOT choice is restored from the copied B index: 1 means bit16, anything else
                // means bit1. This also moves B to the Temp array.
                if (Operator.Type == OperatorType.NOT)
                {
                    if (BIndex == 1)
                    {
                        ChosenNOTOperation = enumNOTOperationOptions.bit16;
                    }
                    else
                    {
                        ChosenNOTOperation = enumNOTOperationOptions.bit1;
                    }
                }
            }
            else
            {
                //Set a default operator
                Operator = Operators[0];
                HexCode = CalculateLineHexCode();
            }
        }
        #endregion
        #region Member Functions
        /// <summary>
        /// For const-setting operators, B and C mirror A in both type and index. The fields are
        /// written directly because the B and C setters call this method and would otherwise
        /// recurse.
        /// </summary>
        private void HandleConstSet()
        {
            if (Operator.SettingConst)
            {
                _bvariabletype = AVariableType;
                _cvariabletype = AVariableType;

                _bindex = AIndex;
                _cindex = AIndex;

                OnPropertyChanged("BVariableType");
                OnPropertyChanged("CVariableType");
                OnPropertyChanged("BIndex");
                OnPropertyChanged("CIndex");
            }
        }
        /// <summary>
        /// The fields are written directly because the B setters call this method.
        /// </summary>
        private void HandleNotUsingB()
        {
            if (!Operator.UsingB)
            {
                _bindex = 0;
                _bvariabletype = VariableArrayType.Physical;
                
                OnPropertyChanged("BVariableType");
                OnPropertyChanged("BIndex");
            }
        }

        private void HandleNOTOperation()
        {
            // This check is keyed on the DescriptiveKey "NOT", whereas the NOT checks elsewhere
            // compare OperatorType.
            if (Operator.DescriptiveKey == "NOT")
            {
                _isNOTOperation = true;
            }
            else
            {
                _isNOTOperation = false;
            }
            OnPropertyChanged("IsNOTOperation");
        }

        /// <summary>
        /// Layout from bit 31 down: A type 31-30, B type 29-28, C type 27-26, opcode bits 4-2 at
        /// 25-23, AIndex 22-16, opcode bit 1 at 15, BIndex 14-8, opcode bit 0 at 7, CIndex 6-0.
        /// Indexes keep only their low 7 bits, so index 130 encodes as 2. For example, opcode 5
        /// (binary 101) adds 4 &lt;&lt; 21 = 0x00800000 and 1 &lt;&lt; 7 = 0x80.
        /// </summary>
        private uint CalculateLineHexCode()
        {
            uint _hexcode = 0;

            //Add in the variable types
            _hexcode += (uint)AVariableType << 30;
            _hexcode += (uint)BVariableType << 28;
            _hexcode += (uint)CVariableType << 26;

            //Add in the first 3 bits of the operator
            _hexcode += ((byte)Operator.Type & 28u) << 21;

            //Add in the AIndex
            _hexcode += ((byte)AIndex & 127u) << 16;

            //Handle the extended index addressing, only available in the SETV operators.
            if (Operator.Type != OperatorType.SETV)
            {
                //Add in the left over two bits of the operator
                _hexcode += ((byte)Operator.Type & 2u) << 14;

                //Add in the B Index
                _hexcode += ((byte)BIndex & 127u) << 8;

                //Add in the left over bit of the operator
                _hexcode += ((byte)Operator.Type & 1u) << 7;

                //Add in the C Index
                _hexcode += ((byte)CIndex & 127u);
            }
            else
            {
                //B and C variable types follow the A variable type.
                _hexcode &= 0xCFFFFFFF;
                // For SETV, the B and C type fields repeat the A type. B and C indexes and the
                // split opcode bits are not stored, which leaves bits 15-0 free for the constant.
                _hexcode |= (uint)AVariableType << 28;
                _hexcode &= 0xF3FFFFFF;
                _hexcode |= (uint)AVariableType << 26;

                //With extended addressing the upper bits of the AIndex replace the top variable type bits.
                if (Global.ActiveIOController.Configuration.ExtendedAddressing)
                {
                    // Bits 31-28 lose the A and B types and take AIndex bits 10-7; bits above 10
                    // are dropped. For example, AIndex 200 (0xC8) gives 1 in bits 31-28 and 0x48
                    // in bits 22-16, which is 0x10480000 before the type, opcode and constant
                    // bits.
                    _hexcode &= 0x0FFFFFFF;
                    uint extendedindex = (uint)(AIndex >> 7 & 0xF);
                    _hexcode += extendedindex << 28;
                }

                //The second index is used to set the const value to set.
                _hexcode += System.Convert.ToUInt16(ConstSetValue);
            }

            return _hexcode;
        }

        /// <summary>
        /// Uses a given hexcode to populate the rest of the values of a logic line.
        /// </summary>
        /// <param name="code">The hex code to use to populate the logic line.</param>
        /// <returns>True if successful, otherwise false.</returns>
        public bool LoadFromHexCode(uint code)
        {
            // This always returns true. A code with bits 25-23 all set (opcode 28 or above) is a
            // SETV line, and its low 16 bits hold the constant.
            bool isSETV = false;

            //Check if the logic is SETV, used to determine if the
            //C Index contains the value to set too (CONST)
            if (((int)(code >> 21 & 28)) == 28)
            {
                isSETV = true;
            }

            if (!isSETV)
            {
                //Handle the operator
                uint operatorcode = (uint)(code >> 21 & 28);
                // The opcode is rebuilt from bits 25-23, bit 15 and bit 7. For example, 0x00800080
                // gives 4 + 0 + 1 = 5.
                operatorcode += (uint)(code >> 14 & 2);
                operatorcode += (uint)(code >> 7 & 1);

                // The operator is assigned before any index so that the index setters apply its B
                // and constant rules to the decoded values.
                Operator = OperatorHelper.GetOperator((OperatorType)operatorcode, (int)(code >> 8 & 127));

                // Each setter re-encodes HexCode, so HexCode passes through intermediate values
                // while decoding. The code parameter still holds the original.
                BIndex = (int)(code >> 8 & 127);
                int tempNumBitsToShift = 0;
                // The shift count is derived from the decoded B index and assigned through
                // NumBitsToShift, which can in turn rewrite BIndex.
                OperatorHelper.UpdateShiftValueFromBIndex(Operator, ref tempNumBitsToShift, BIndex);
                NumBitsToShift = tempNumBitsToShift.ToString();

                //Get the C values
                CIndex = (int)(code & 127);

                //Get the A Values
                AIndex = (int)(code >> 16 & 127);

                //Get the variable types
                AVariableType = (VariableArrayType)(int)(code >> 30 & 3);
                BVariableType = (VariableArrayType)(int)(code >> 28 & 3);
                CVariableType = (VariableArrayType)(int)(code >> 26 & 3);

                // This uses the same NOT mapping as cloning: B index 1 means bit16, otherwise
                // bit1.
                if (Operator.Type == OperatorType.NOT)
                {
                    if (BIndex == 1)
                    {
                        ChosenNOTOperation = enumNOTOperationOptions.bit16;
                    }
                    else
                    {
                        ChosenNOTOperation = enumNOTOperationOptions.bit1;
                    }
                }
            }
            else
            {
                //Hardcode the operator to SETV
                Operator = Operators.FirstOrDefault(p => p.DescriptiveKey == "SETV");

                //B and C are both set to the same index as A which is the target variable
                BIndex = AIndex;
                CIndex = AIndex;

                //Get the const value.
                ConstSetValue = ((UInt16)(code & 0xFFFF)).ToString();

                //Get the A Values
                //If extended addressing is enabled calculate extended address
                if (Global.ActiveIOController.Configuration.ExtendedAddressing)
                {
                    // The A type is read first from bits 27-26, where the encoder copied it for
                    // SETV, so that the AIndex setter gives B and C that type. Bits 31-28 move
                    // down to index bits 10-7 and join the 7-bit field, so 0x10480000 gives
                    // 128 + 72 = 200.
                    AVariableType = (VariableArrayType)(int)(code >> 26 & 3);
                    AIndex = (int)(code >> 21 & 0x780) + (int)(code >> 16 & 127);
                }
                else
                {
                    //Otherwise use the old code
                    AIndex = (int)(code >> 16 & 127);
                    //Get the variable types
                    AVariableType = (VariableArrayType)(int)(code >> 30 & 3);
                    // Without extended addressing, the top four bits still hold the stored types.
                    BVariableType = (VariableArrayType)(int)(code >> 28 & 3);
                    CVariableType = (VariableArrayType)(int)(code >> 26 & 3);
                }
            }

            return true;
        }

        /// <summary>
        /// Updates the available indicies for the A array.
        /// </summary>
        /// <param name="size">The maximum size of the array.</param>
        private void UpdateATypeAvailableIndicies(int size)
        {
            // The collection is replaced rather than cleared, so bindings only see the change
            // through the notification raised by the caller. Indexes run from 0 to size-1, and a
            // size of 0 or less gives an empty list.
            ATypeAvailableIndicies = new ObservableCollection<int>();
            for (int i = 0; i < size; ++i)
            {
                ATypeAvailableIndicies.Add(i);
            }
        }

        /// <summary>
        /// Updates the available indicies for the B array.
        /// </summary>
        /// <param name="size">The maximum size of the array.</param>
        private void UpdateBTypeAvailableIndicies(int size)
        {
            // The rebuild rules are the same as in UpdateATypeAvailableIndicies.
            BTypeAvailableIndicies = new ObservableCollection<int>();
            for (int i = 0; i < size; ++i)
            {
                BTypeAvailableIndicies.Add(i);
            }
        }

        /// <summary>
        /// Updates the available indicies for the C array.
        /// </summary>
        /// <param name="size">The maximum size of the array.</param>
        private void UpdateCTypeAvailableIndicies(int size)
        {
            // The rebuild rules are the same as in UpdateATypeAvailableIndicies.
            CTypeAvailableIndicies = new ObservableCollection<int>();
            for (int i = 0; i < size; ++i)
            {
                CTypeAvailableIndicies.Add(i);
            }
        }

        #region Static Methods

        /// <summary>
        /// Updates all the line numbers within the global collection of logic.
        /// </summary>
        public static void UpdateLineNumbers()
        {
            // Line numbers are 1-based. IndexOf compares with LogicLine.Equals, so a line equal to
            // an earlier one receives that earlier number. Each lookup scans the whole list.
            foreach (LogicLine Line in Global.ActiveIOController.Logic)
            {
                Line.LineNumber = (Global.ActiveIOController.Logic.IndexOf(Line) + 1).ToString();
            }
        }
        #endregion

        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// The comparison covers the code, every type and index, the operator, the comment and
        /// UniqueIndex, so lines with identical code but different UniqueIndex are unequal. Passing
        /// null throws NullReferenceException.
        /// </summary>
        public bool Equals(LogicLine other)
        {
            if (HexCode != other.HexCode)
            {
                return false;
            }
            if (AVariableType != other.AVariableType)
            {
                return false;
            }
            if (AIndex != other.AIndex)
            {
                return false;
            }
            if (BVariableType != other.BVariableType)
            {
                return false;
            }
            if (BIndex != other.BIndex)
            {
                return false;
            }
            if (CVariableType != other.CVariableType)
            {
                return false;
            }
            if (CIndex != other.CIndex)
            {
                return false;
            }
            if (Operator != other.Operator)
            {
                return false;
            }
            if(Comment != other.Comment)
            {
                return false;
            }
            if (UniqueIndex != other.UniqueIndex)
            {
                return false;
            }
            
            return true;
        }

        private bool EntryIsNumberOnly(string Entry)
        {
            // The entry must be one or more ASCII digits; signs, spaces and empty text fail.
            Regex Valid = new Regex(@"^[0-9]+$");
            if (Valid.IsMatch(Entry))
            {
                return true;
            }
            return false;
        }
        #endregion

    }
}
