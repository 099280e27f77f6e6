/*
 * Tests the string validators in the Validation class by passing in values they should accept and
 * values they should refuse, then checking for a 1 or a 0. Each test covers one kind of value:
 * colours, comma-separated font strings, integers, floats, booleans, line patterns and numbered
 * modes. Together the cases mark the edges of what each validator lets through.
 */
using Studio.ChartControls.General;
using Xunit;

namespace Studio.ChartControls.Tests
{
    /// <summary>
    /// The rules that every control call rests on: each validator returns 1 for a value it
    /// accepts and 0 for one it refuses.
    /// </summary>
    public class ValidationTests
    {
        /// <summary>
        /// xUnit builds a new instance of the test class for each Fact, so each test gets its own
        /// Validation object.
        /// </summary>
        private Validation _val = new Validation();

        [Fact]
        public void ColoursAreNamesInAnyCaseOrSixOrEightHexDigits()
        {
            Assert.Equal(1, _val.ValidateARGB("Red"));
            Assert.Equal(1, _val.ValidateARGB("darkred"));
            Assert.Equal(1, _val.ValidateARGB("#FF0000"));
            Assert.Equal(1, _val.ValidateARGB("#80ff0000"));
            // The three-digit shorthand is refused, so only six or eight hex digits after the hash
            // pass.
            Assert.Equal(0, _val.ValidateARGB("#F00"));
            Assert.Equal(0, _val.ValidateARGB("Reddish"));
            Assert.Equal(0, _val.ValidateARGB(""));
            // Null must come back as 0 rather than throw, since a thrown exception would fail the
            // test.
            Assert.Equal(0, _val.ValidateARGB(null));
        }

        [Fact]
        public void FontStringHasFiveFieldsWithTwoRealColoursAndAStyle()
        {
            Assert.Equal(1, _val.ValidateCSVFont("Black,White,Arial,14,None"));
            // Spaces around fields and the mixed-case style still pass, so fields are compared
            // after trimming and without regard to case.
            Assert.Equal(1, _val.ValidateCSVFont("#FF000000, white, Times New Roman, 10, bOTH"));
            Assert.Equal(0, _val.ValidateCSVFont("Blak,White,Arial,14,None"));
            Assert.Equal(0, _val.ValidateCSVFont("Black,Whit,Arial,14,None"));
            // The field count must be exactly five: four here and six on the next line are both
            // refused.
            Assert.Equal(0, _val.ValidateCSVFont("Black,White,Arial,14"));
            Assert.Equal(0, _val.ValidateCSVFont("Black,White,Arial,14,None,Bold"));
            Assert.Equal(0, _val.ValidateCSVFont("Black,White,Arial,14,Underline"));
            Assert.Equal(0, _val.ValidateCSVFont("Black"));
        }

        [Fact]
        public void IntegersAreDigitsOnly()
        {
            Assert.Equal(1, _val.ValidateInteger("42"));
            // An empty string counts as a valid integer, so this check alone does not reject a
            // blank value.
            Assert.Equal(1, _val.ValidateInteger(""));
            Assert.Equal(0, _val.ValidateInteger("-3"));
            Assert.Equal(0, _val.ValidateInteger("2.5"));
            Assert.Equal(0, _val.ValidateInteger("x"));
        }

        [Fact]
        public void FloatsNeedADigitBeforeThePointAndNoSign()
        {
            Assert.Equal(1, _val.ValidateFloat("5"));
            // A trailing point with no digits after it passes, while ".5", with no digit before
            // the point, is refused.
            Assert.Equal(1, _val.ValidateFloat("5."));
            Assert.Equal(1, _val.ValidateFloat("12.75"));
            Assert.Equal(0, _val.ValidateFloat(".5"));
            Assert.Equal(0, _val.ValidateFloat("-1"));
            Assert.Equal(0, _val.ValidateFloat("1e5"));
        }

        [Fact]
        public void SignedFloatsAllowAMinus()
        {
            Assert.Equal(1, _val.ValidateFloatIncludeNegative("-2.5"));
            Assert.Equal(1, _val.ValidateFloatIncludeNegative("7"));
            // Only a leading minus is allowed, not a plus, and a comma does not work as the
            // decimal point.
            Assert.Equal(0, _val.ValidateFloatIncludeNegative("+2"));
            Assert.Equal(0, _val.ValidateFloatIncludeNegative("2,5"));
        }

        [Fact]
        public void BooleansAreTrueFalseZeroOrOne()
        {
            Assert.Equal(1, _val.ValidateBoolean("True"));
            Assert.Equal(1, _val.ValidateBoolean("FALSE"));
            Assert.Equal(1, _val.ValidateBoolean("0"));
            Assert.Equal(1, _val.ValidateBoolean("1"));
            Assert.Equal(0, _val.ValidateBoolean("yes"));
            // Among numbers, only 0 and 1 are accepted.
            Assert.Equal(0, _val.ValidateBoolean("2"));
        }

        [Fact]
        public void LinePatternsAreNamedOrBlank()
        {
            Assert.Equal(1, _val.ValidateLinePattern("Dash"));
            Assert.Equal(1, _val.ValidateLinePattern("dashdot"));
            Assert.Equal(1, _val.ValidateLinePattern("None"));
            // Empty and whitespace-only patterns pass but null does not, unlike ValidateARGB,
            // which refuses the empty string.
            Assert.Equal(1, _val.ValidateLinePattern(""));
            Assert.Equal(1, _val.ValidateLinePattern("  "));
            Assert.Equal(0, _val.ValidateLinePattern("Dotted"));
            Assert.Equal(0, _val.ValidateLinePattern(null));
        }

        [Fact]
        public void ModesStayInTheirRanges()
        {
            // Each pair gives the highest accepted mode and the next value up: pie styles 2, bar
            // styles 1, bar types 4, sort modes 4, restrict modes 2.
            Assert.Equal(1, _val.ValidatePieChartStylesModes("2"));
            Assert.Equal(0, _val.ValidatePieChartStylesModes("3"));
            Assert.Equal(1, _val.ValidateBarChartStylesModes("1"));
            Assert.Equal(0, _val.ValidateBarChartStylesModes("2"));
            Assert.Equal(1, _val.ValidateBarChartTypes("4"));
            Assert.Equal(0, _val.ValidateBarChartTypes("5"));
            Assert.Equal(1, _val.ValidateSortModes("4"));
            Assert.Equal(0, _val.ValidateSortModes("5"));
            Assert.Equal(1, _val.ValidateRestrictDataModes("2"));
            Assert.Equal(0, _val.ValidateRestrictDataModes("3"));
            // The lower bound is 0 inclusive, and the next line shows a negative value is refused.
            Assert.Equal(1, _val.ValidateRestrictDataModes("0"));
            Assert.Equal(0, _val.ValidateRestrictDataModes("-1"));
            // A two-digit value above the range is refused as well.
            Assert.Equal(0, _val.ValidateBarChartTypes("10"));
        }
    }
}
