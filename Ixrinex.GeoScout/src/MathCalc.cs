/*
 * Evaluates a parenthesis-free arithmetic expression by recursive descent over one shared cursor.
 * Evaluate resets _expression and _position, then Sum handles + and -, calling Product for * and
 * /, which calls Number for signed literals; each level advances _position past what it consumes.
 * Evaluate finally checks that only spaces remain, so trailing text makes the input invalid.
 */
using System;
using System.Globalization;

namespace Ixrinex.GeoScout
{
    /// <summary>
    /// Works out an arithmetic expression without parentheses: numbers with a '.' decimal point,
    /// signs, and the operators + - * /, with * and / before + and -.
    /// </summary>
    public class MathCalc
    {
        /// <summary>
        /// Input and read cursor shared by all the parsing methods; each Evaluate call resets both.
        /// </summary>
        private string _expression;
        private int _position;

        /// <summary>
        /// Evaluates the expression; a malformed one throws a WarningException.
        /// </summary>
        public double Evaluate(string expression)
        {
            _expression = expression;
            _position = 0;
            double value = Sum();
            SkipSpaces();
            // Anything left unconsumed, such as "2 3" stopping after 2, makes the whole input
            // invalid.
            if (_position != _expression.Length)
            {
                throw new WarningException("'" + expression + "' is not a valid calculation.");
            }
            return value;
        }

        private double Sum()
        {
            double value = Product();
            // Looping rather than recursing keeps operators left-associative: "8-2-1" gives
            // (8-2)-1 = 5.
            while (Next('+') || Next('-'))
            {
                // Next has already skipped spaces, so the operator sits at _position; the
                // post-increment consumes it.
                if (_expression[_position++] == '+')
                    value += Product();
                else
                    value -= Product();
            }
            return value;
        }

        private double Product()
        {
            double value = Number();
            while (Next('*') || Next('/'))
            {
                if (_expression[_position++] == '*')
                    value *= Number();
                else
                    value /= Number();
            }
            return value;
        }

        private double Number()
        {
            // Signs nest by recursion: "--3" is -(-3) = 3, and "2*-3" gives -6.
            if (Next('-'))
            {
                _position++;
                return -Number();
            }
            if (Next('+'))
            {
                _position++;
                return Number();
            }
            int start = _position;
            while (_position < _expression.Length && (char.IsDigit(_expression[_position]) || _expression[_position] == '.'))
            {
                _position++;
            }
            double value;
            // An empty or malformed digit run, as in "2*" or "1.2.3", fails to parse and throws.
            if (!double.TryParse(_expression.Substring(start, _position - start), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out value))
            {
                throw new WarningException("'" + _expression + "' is not a valid calculation.");
            }
            return value;
        }

        // Skips spaces and tells whether the next character is c.
        private bool Next(char c)
        {
            SkipSpaces();
            return _position < _expression.Length && _expression[_position] == c;
        }

        private void SkipSpaces()
        {
            while (_position < _expression.Length && _expression[_position] == ' ')
            {
                _position++;
            }
        }
    }
}
