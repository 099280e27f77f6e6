using System;
using System.Text.RegularExpressions;

namespace Studio.ChartControls.General
{
    /// <summary>
    /// This class contains the different common validation against values provided
    /// in the chart controls' properties and methods.
    /// </summary>
    class Validation
    {
        /// <summary>
        /// Letters, underscores and whitespace only; the empty string also matches because of the *
        /// quantifier.
        /// </summary>
        private string strValString = @"^[a-zA-Z_\s]*$";
        /// <summary>
        /// A '#' followed by exactly 6 or exactly 8 hex digits, so "#FF0000" and "#80FF0000" pass
        /// but "#F00" does not.
        /// </summary>
        private string strValHexColor = @"^[#]([0-9A-Fa-f]{6}|[0-9A-Fa-f]{8})$";
        /// <summary>
        /// The inline (?i) applies from its position to the end of the enclosing group, so the
        /// colour names match in any letter case, e.g. "darkred". The hex branch before it is
        /// case-insensitive on its own through the A-Fa-f ranges.
        /// </summary>
        private string strValARGB = @"^(([#]([0-9A-Fa-f]{6}|[0-9A-Fa-f]{8}))|(?i)(Black)|(Blue)|(Cyan)|(Gold)|(Gray)|(Green)|(Magenta)|(Orange)|(Pink)|(Purple)|(Red)|(Silver)|(Transparent)|(White)|(Yellow)|(AliceBlue)|(AntiqueWhite)|(Aqua)|(Aquamarine)|(Azure)|(Beige)|(Bisque)|(BlanchedAlmond)|(BlueViolet)|(Brown)|(BurlyWood)|(CadetBlue)|(Chartreuse)|(Chocolate)|(Coral)|(CornflowerBlue)|(Cornsilk)|(Crimson)|(DarkBlue)|(DarkCyan)|(DarkGoldenrod)|(DarkGray)|(DarkGreen)|(DarkKhaki)|(DarkMagenta)|(DarkOliveGreen)|(DarkOrange)|(DarkOrchid)|(DarkRed)|(DarkSalmon)|(DarkSeaGreen)|(DarkSlateBlue)|(DarkSlateGray)|(DarkTurquoise)|(DarkViolet)|(DeepPink)|(DeepSkyBlue)|(DimGray)|(DodgerBlue)|(Firebrick)|(FloralWhite)|(ForestGreen)|(Fuchsia)|(Gainsboro)|(GhostWhite)|(Goldenrod)|(GreenYellow)|(Honeydew)|(HotPink)|(IndianRed)|(Indigo)|(Ivory)|(Khaki)|(Lavender)|(LavenderBlush)|(LawnGreen)|(LemonChiffon)|(LightBlue)|(LightCoral)|(LightCyan)|(LightGoldenrodYellow)|(LightGray)|(LightGreen)|(LightPink)|(LightSalmon)|(LightSeaGreen)|(LightSkyBlue)|(LightSlateGray)|(LightSteelBlue)|(LightYellow)|(Lime)|(LimeGreen)|(Linen)|(Maroon)|(MediumAquamarine)|(MediumBlue)|(MediumOrchid)|(MediumPurple)|(MediumSeaGreen)|(MediumSlateBlue)|(MediumSpringGreen)|(MediumTurquoise)|(MediumVioletRed)|(MidnightBlue)|(MintCream)|(MistyRose)|(Moccasin)|(NavajoWhite)|(Navy)|(OldLace)|(Olive)|(OliveDrab)|(OrangeRed)|(Orchid)|(PaleGoldenrod)|(PaleGreen)|(PaleTurquoise)|(PaleVioletRed)|(PapayaWhip)|(PeachPuff)|(Peru)|(Plum)|(PowderBlue)|(RosyBrown)|(RoyalBlue)|(SaddleBrown)|(Salmon)|(SandyBrown)|(SeaGreen)|(SeaShell)|(Sienna)|(SkyBlue)|(SlateBlue)|(SlateGray)|(Snow)|(SpringGreen)|(SteelBlue)|(Tan)|(Teal)|(Thistle)|(Tomato)|(Turquoise)|(Violet)|(Wheat)|(WhiteSmoke)|(YellowGreen))$";
        /// <summary>
        /// Five fields, each separated by "," or ", ": two colours (hex, or any run of letters), a
        /// name that starts with a word character and may contain spaces, a whole-number size, and
        /// Bold/Italic/Both/None in any case. The pattern itself accepts any letters as a colour;
        /// ValidateCSVFont narrows the first two fields to real colours through ValidateARGB.
        /// </summary>
        private string strValCSVFont = @"^(([#]([0-9A-Fa-f]{6}|[0-9A-Fa-f]{8}))|([a-zA-Z]{1}[a-zA-Z]*))((,)|(, ))(([#]([0-9A-Fa-f]{6}|[0-9A-Fa-f]{8}))|([a-zA-Z]{1}[a-zA-Z]*))((,)|(, ))\w{1}[a-zA-Z_0-9\s]*((,)|(, ))[0-9]{1}[0-9]*((,)|(, ))((?i)(Bold)|(Italic)|(Both)|(None))$";
        /// <summary>
        /// The * quantifier means an empty string passes as an integer, and there is no sign, so
        /// "-3" fails.
        /// </summary>
        private string strValInteger = @"^\d*$";
        /// <summary>
        /// At least one digit is required before the point, so "5" and "5." pass, while ".5" and
        /// "-1" fail.
        /// </summary>
        private string strValFloat = @"^[0-9]+(?:\.[0-9]*)?$";
        /// <summary>
        /// As strValFloat with one optional leading minus sign, e.g. "-2.5" passes while "-" and
        /// "5-" fail.
        /// </summary>
        private string strValFloatIncludeNegative = @"^-?[0-9]+(?:\.[0-9]*)?$";
        /// <summary>
        /// Exactly one character, 0, 1 or 2.
        /// </summary>
        private string strValPieChartStylesModes = @"^[012]{1}$";
        private string strValBarChartStylesModes = @"^[01]{1}$";
        /// <summary>
        /// Exactly one character, 0 through 4; "10" fails.
        /// </summary>
        private string strValBarChartTypes = @"^[01234]{1}$";
        private string strValSortModes = @"^[01234]{1}$";
        private string strValRestrictDataModes = @"^[012]{1}$";
        /// <summary>
        /// Also accepts "0" and "1", and the words in any case, e.g. "TRUE".
        /// </summary>
        private string strValBoolean = @"^((?i)(False)|(True)|(0)|(1))$";
        private string strValLinePattern = @"^((?i)(None)|(Solid)|(Dash)|(Dot)|(DashDot))$";

        /// <summary>
        /// This method validates the entered value with the string pattern
        /// </summary>
        /// <param name="strValue">Value to be validated</param>
        /// <returns>1 - valid, 0 - invalid value</returns>
        public int ValidateString(string strValue)
        {
            // Every validator in this class returns 1 or 0 rather than a bool. A null value makes
            // IsMatch throw, and the catch turns that into 0.
            try
            {
                Regex reg = new Regex(strValString);

                // An empty value passes here, because the pattern allows zero characters.
                if (reg.IsMatch(strValue))
                    return 1;
                else
                    return 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// This method validates the entered value with the hex color pattern
        /// </summary>
        /// <param name="strValue">Value to be validated</param>
        /// <returns>1 - valid, 0 - invalid value</returns>
        public int ValidateHexColor(string strValue)
        {
            try
            {
                Regex reg = new Regex(strValHexColor);

                if (reg.IsMatch(strValue))
                    return 1;
                else
                    return 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// This method validates the entered value with the ARGB Color pattern
        /// </summary>
        /// <param name="strValue">Value to be validated</param>
        /// <returns>1 - valid, 0 - invalid value</returns>
        public int ValidateARGB(string strValue)
        {
            try
            {
                Regex reg = new Regex(strValARGB);

                if (reg.IsMatch(strValue))
                    return 1;
                else
                    return 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// This method validates the entered value with the different properties of text like 
        /// FillColor, OutlineColor, FontName etc, used in combination.
        /// </summary>
        /// <param name="strValue">Value to be validated</param>
        /// <returns>1 - valid, 0 - invalid value</returns>
        public int ValidateCSVFont(string strValue)
        {
            // Split the entered value and with the constant string pattern strValCSVFont
            // Also Validate the fill color and outline color.
            try
            {
                // This split only recovers the two colour fields. If the value has fewer than two
                // commas, strSplit[1] throws, and the catch returns 0.
                string[] strSplit = strValue.Split(',');
                Regex reg = new Regex(strValCSVFont);
                // The first field is checked untrimmed because nothing comes before it. The second
                // is trimmed because the ", " separator leaves a leading space. Since the colour
                // pattern is anchored, an untrimmed " Red" would fail. Both colour fields must
                // pass as well as the whole-string pattern.
                if (reg.IsMatch(strValue) && this.ValidateARGB(strSplit[0]) == 1 && this.ValidateARGB(strSplit[1].Trim()) == 1)
                    return 1;
                else
                    return 0;
            }
            catch (Exception)
            {
                // This catch covers a null value, too few fields, and regex failures; all of them
                // count as invalid.
                return 0;
            }
            
        }

        /// <summary>
        /// This method validates the entered value with the integer pattern
        /// </summary>
        /// <param name="strValue">Value to be validated</param>
        /// <returns>1 - valid, 0 - invalid value</returns>
        public int ValidateInteger(string strValue)
        {
            try
            {
                Regex reg = new Regex(strValInteger);

                // An empty value returns 1 here.
                if (reg.IsMatch(strValue))
                    return 1;
                else
                    return 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// This method validates the entered value with true false cases.
        /// </summary>
        /// <param name="strValue">Value to be validated</param>
        /// <returns>1 - valid, 0 - invalid value</returns>
        public int ValidateBoolean(string strValue)
        {
            try
            {
                Regex reg = new Regex(strValBoolean);

                if (reg.IsMatch(strValue))
                    return 1;
                else
                    return 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// This method validates the entered value with the line patterns
        /// that a reference line can use
        /// </summary>
        /// <param name="strValue">Value to be validated</param>
        /// <returns>1 - valid, 0 - invalid value</returns>
        public int ValidateLinePattern(string strValue)
        {
            try
            {
                Regex reg = new Regex(strValLinePattern);

                // A blank or whitespace-only value is accepted as "no pattern" in addition to the
                // named patterns. A null value throws at IsMatch before Trim is reached, so it
                // returns 0.
                if (reg.IsMatch(strValue) || strValue.Trim() == "")
                    return 1;
                else
                    return 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// This method validates the entered value with the float or double pattern
        /// </summary>
        /// <param name="strValue">Value to be validated</param>
        /// <returns>1 - valid, 0 - invalid value</returns>
        public int ValidateFloat(string strValue)
        {
            try
            {
                Regex reg = new Regex(strValFloat);

                // There is no thousands separator or exponent, and the decimal separator is always
                // '.', whatever the culture.
                if (reg.IsMatch(strValue))
                    return 1;
                else
                    return 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// This method validates the entered value with the float or double pattern 
        /// allowing one leading minus sign
        /// </summary>
        /// <param name="strValue">Value to be validated</param>
        /// <returns>1 - valid, 0 - invalid value</returns>
        public int ValidateFloatIncludeNegative(string strValue)
        {
            try
            {
                Regex reg = new Regex(strValFloatIncludeNegative);

                if (reg.IsMatch(strValue))
                    return 1;
                else
                    return 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// This method validates the entered value with the allowed Pie chart Style modes
        /// </summary>
        /// <param name="strValue">Value to be validated</param>
        /// <returns>1 - valid, 0 - invalid value</returns>
        public int ValidatePieChartStylesModes(string strValue)
        {
            try
            {
                Regex reg = new Regex(strValPieChartStylesModes);

                // Values are compared as text, so " 1" with a space or "01" is rejected.
                if (reg.IsMatch(strValue))
                    return 1;
                else
                    return 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// This method validates the entered value with the allowed Bar chart Style modes
        /// </summary>
        /// <param name="strValue">Value to be validated</param>
        /// <returns>1 - valid, 0 - invalid value</returns>
        public int ValidateBarChartStylesModes(string strValue)
        {
            try
            {
                Regex reg = new Regex(strValBarChartStylesModes);

                // Only "0" or "1" is accepted.
                if (reg.IsMatch(strValue))
                    return 1;
                else
                    return 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// This method validates the entered value with the allowed 
        /// different Bar chart types
        /// </summary>
        /// <param name="strValue">Value to be validated</param>
        /// <returns>1 - valid, 0 - invalid value</returns>
        public int ValidateBarChartTypes(string strValue)
        {
            try
            {
                Regex reg = new Regex(strValBarChartTypes);

                // Only a single digit from 0 to 4 is accepted.
                if (reg.IsMatch(strValue))
                    return 1;
                else
                    return 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// This method validates the entered value with the allowed Sort modes
        /// </summary>
        /// <param name="strValue">Value to be validated</param>
        /// <returns>1 - valid, 0 - invalid value</returns>
        public int ValidateSortModes(string strValue)
        {
            try
            {
                Regex reg = new Regex(strValSortModes);

                // Sort modes share the 0 to 4 range with the bar chart types, but through a
                // separate pattern.
                if (reg.IsMatch(strValue))
                    return 1;
                else
                    return 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// This method validates the entered value with the allowed Restrict modes
        /// </summary>
        /// <param name="strValue">Value to be validated</param>
        /// <returns>1 - valid, 0 - invalid value</returns>
        public int ValidateRestrictDataModes(string strValue)
        {
            try
            {
                Regex reg = new Regex(strValRestrictDataModes);

                // Only "0", "1" or "2" is accepted.
                if (reg.IsMatch(strValue))
                    return 1;
                else
                    return 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }

    }
}
