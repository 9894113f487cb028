/*
 * Tests how a LogicLine turns its operator and operands into a 32-bit code and back. Each test
 * builds lines on an operator from the loaded table and sets fields. It then checks the expected
 * code or the side effects of a setter. Finally it decodes the code into a new line through
 * LoadFromHexCode to see that nothing is lost. xUnit makes a new instance per test, so the
 * constructor gives every test a fresh setup and active controller.
 */
using Xunit;
using ZalriLor.Models;

namespace ZalriLor.Tests
{
    public class LogicLineTests
    {
        public LogicLineTests()
        {
            TestSetup.Start();
        }

        private static LogicLine Line(string DescriptiveKey)
        {
            return new LogicLine() { Operator = TestSetup.Op(DescriptiveKey) };
        }

        /// <summary>
        /// Decodes the line's code into a new line, as opening a file does, and checks that it
        /// comes back the same.
        /// </summary>
        private static void AssertRoundTrip(LogicLine Line)
        {
            var decoded = new LogicLine();
            decoded.LoadFromHexCode(Line.HexCode);

            // Decoding must find the very Operator object in the table, not an equal copy.
            Assert.Same(Line.Operator, decoded.Operator);
            Assert.Equal(Line.HexCode, decoded.HexCode);
            Assert.Equal(Line.AVariableType, decoded.AVariableType);
            Assert.Equal(Line.AIndex, decoded.AIndex);
            Assert.Equal(Line.BVariableType, decoded.BVariableType);
            Assert.Equal(Line.BIndex, decoded.BIndex);
            Assert.Equal(Line.CVariableType, decoded.CVariableType);
            Assert.Equal(Line.CIndex, decoded.CIndex);
            Assert.Equal(Line.NumBitsToShift, decoded.NumBitsToShift);
            Assert.Equal(Line.ConstSetValue, decoded.ConstSetValue);
        }

        [Fact]
        public void AndLineEncodesEachOperandInItsArray()
        {
            var line = Line("AND");
            line.AVariableType = VariableArrayType.Temp;
            line.AIndex = 5;
            line.BVariableType = VariableArrayType.CAN;
            line.BIndex = 7;
            line.CVariableType = VariableArrayType.Params;
            line.CIndex = 9;

            Assert.Equal(0x6C050789u, line.HexCode);
            Assert.Equal("6C050789", line.HexCodeAsString);
            AssertRoundTrip(line);
        }

        [Fact]
        public void ShiftCountSetsBIndexAndIsClamped()
        {
            var line = Line("L_SHIFT");
            line.NumBitsToShift = "3";
            // The shift count lands in BIndex offset by 16: 3 gives 19, and the clamped 15 gives
            // 31.
            Assert.Equal(19, line.BIndex);
            AssertRoundTrip(line);

            // Counts above 15 are clamped to 15, and text that is not a number leaves the field
            // reading 15.
            line.NumBitsToShift = "20";
            Assert.Equal("15", line.NumBitsToShift);
            line.NumBitsToShift = "x";
            Assert.Equal("15", line.NumBitsToShift);
            Assert.Equal(31, line.BIndex);
        }

        [Fact]
        public void NotWithBit16PutsBAtTemp1()
        {
            var line = Line("NOT");
            line.ChosenNOTOperation = enumNOTOperationOptions.bit16;

            Assert.True(line.IsNOTOperation);
            Assert.Equal(VariableArrayType.Temp, line.BVariableType);
            // Choosing the bit16 NOT option pins B to Temp index 1 without setting B directly.
            Assert.Equal(1, line.BIndex);
            AssertRoundTrip(line);
        }

        [Fact]
        public void OperatorWithoutBForcesBToPhysical0()
        {
            var line = Line("AND");
            line.BVariableType = VariableArrayType.CAN;
            line.BIndex = 5;

            // Changing to an operator with no B operand resets the CAN 5 set earlier to Physical
            // 0.
            line.Operator = TestSetup.Op("IF_INC_");

            Assert.Equal(VariableArrayType.Physical, line.BVariableType);
            Assert.Equal(0, line.BIndex);
            AssertRoundTrip(line);
        }

        [Fact]
        public void SetvCarriesTheConstantInTheLowBits()
        {
            var line = Line("SETV");
            line.AVariableType = VariableArrayType.Temp;
            line.AIndex = 10;
            line.ConstSetValue = "1234";

            // 1234 is 0x04D2, the low 16 bits of the expected code.
            Assert.Equal(0x578A04D2u, line.HexCode);
            // SETV also copies its A operand into C.
            Assert.Equal(VariableArrayType.Temp, line.CVariableType);
            Assert.Equal(10, line.CIndex);
            AssertRoundTrip(line);
        }

        [Fact]
        public void SetvWithExtendedAddressingKeepsTheHighIndexBits()
        {
            // The flag is set on the active controller's configuration, which the encoder reads,
            // before the line is built.
            Global.ActiveIOController.Configuration.ExtendedAddressing = true;
            var line = Line("SETV");
            line.AVariableType = VariableArrayType.Temp;
            line.AIndex = 200;
            line.ConstSetValue = "7";

            // The expected code holds 200 as 0xC8 above the constant 7 in its low 16 bits.
            Assert.Equal(0x17C80007u, line.HexCode);

            var decoded = new LogicLine();
            decoded.LoadFromHexCode(line.HexCode);
            Assert.Same(line.Operator, decoded.Operator);
            Assert.Equal(VariableArrayType.Temp, decoded.AVariableType);
            Assert.Equal(200, decoded.AIndex);
            Assert.Equal("7", decoded.ConstSetValue);
            Assert.Equal(line.HexCode, decoded.HexCode);
            Assert.Equal(line.BVariableType, decoded.BVariableType);
            Assert.Equal(line.CVariableType, decoded.CVariableType);
        }

        [Fact]
        public void CopiedLineKeepsItsCodeAndLinesAreNumbered()
        {
            var line = Line("OR");
            line.AIndex = 3;
            line.CIndex = 24;
            line.Comment = "out 1";
            Global.ActiveIOController.Logic.Add(line);

            // The copy gets its own UniqueIndex from Global.UniqueID rather than the original's.
            var copy = new LogicLine(line) { UniqueIndex = Global.UniqueID };
            Global.ActiveIOController.Logic.Insert(0, copy);
            LogicLine.UpdateLineNumbers();

            Assert.Equal(line.HexCode, copy.HexCode);
            Assert.Equal("out 1", copy.Comment);
            Assert.Equal("1", copy.LineNumber);
            Assert.Equal("2", line.LineNumber);
        }
    }
}
