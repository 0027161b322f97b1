/*
 * Restricts what a WPF TextBox accepts by checking, before any change lands, whether the text that
 * would result still matches a pattern chosen by Mask. Typed text, the space key and pasted text
 * are each sent to validate, which splices the incoming string into the current text at the
 * selection or caret and tests the whole result. A failed check marks the event handled or cancels
 * the paste, so the edit never reaches the box. Mask and CustomCharacters are read on every check,
 * so changing them takes effect on the next input.
 */
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace Disassembler.AppComponent.Behaviors
{
    public class MaskTextBoxBehavior : Behavior<TextBox>
    {
        /// <summary>
        /// Preview events fire before the TextBox applies the input, which is why setting Handled
        /// in these handlers blocks it.
        /// </summary>
        protected override void OnAttached()
        {
            AssociatedObject.PreviewTextInput += OnPreviewTextInput;
            AssociatedObject.PreviewKeyDown += OnPreviewKeyDown;
            DataObject.AddPastingHandler(AssociatedObject, OnClipboardPaste);
        }

        /// <summary>
        /// Only string data in the format being applied is checked; pasted data that is not a
        /// string, or is empty, is let through uncancelled.
        /// </summary>
        private void OnClipboardPaste(object sender, DataObjectPastingEventArgs e)
        {
            var item = e.SourceDataObject.GetData(e.FormatToApply) as string;
            if (string.IsNullOrEmpty(item) == false)
            {
                if (validate(item) == false)
                {
                    e.CancelCommand();
                }
            }
        }

        private void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (validate(e.Text) == false)
            {
                e.Handled = true;
            }
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The space key raises no PreviewTextInput, so it is checked here.
            if (e.Key == Key.Space && validate(" ") == false)
            {
                e.Handled = true;
            }
        }

        public MaskType Mask { get; set; }

        public string CustomCharacters { get; set; }

        /// <summary>
        /// Builds the text as it would read after the edit: with a selection, the selected span is
        /// replaced, so "12345" with SelectionStart 1 and SelectionLength 2 plus "x" gives "1x45";
        /// without a selection, newContent is inserted at CaretIndex.
        /// </summary>
        private bool validate(string newContent)
        {
            string totalContent;
            if (string.IsNullOrEmpty(AssociatedObject.SelectedText) == false)
            {
                var stringBeforeChange = AssociatedObject.Text.Substring(0, AssociatedObject.SelectionStart);
                var stringAfterChange = AssociatedObject.Text.Substring(AssociatedObject.SelectionStart + AssociatedObject.SelectionLength, AssociatedObject.Text.Length - (AssociatedObject.SelectionStart + AssociatedObject.SelectionLength));
                totalContent = stringBeforeChange + newContent + stringAfterChange;
            }
            else
            {
                var stringBeforeChange = AssociatedObject.Text.Substring(0, AssociatedObject.CaretIndex);
                var stringAfterChange = AssociatedObject.Text.Substring(AssociatedObject.CaretIndex, AssociatedObject.Text.Length - AssociatedObject.CaretIndex);
                totalContent = stringBeforeChange + newContent + stringAfterChange;
            }

            string regexPattern;

            switch (Mask)
            {
                case MaskType.SignedInteger:
                    {
                        // An optional leading sign then digits only; "" and a lone "-" also match,
                        // so a value can be typed one character at a time.
                        regexPattern = @"^([-+]?)[\d]*$";
                        break;
                    }

                case MaskType.SignedDecimalNumber:
                    {
                        // At most one comma or period between two digit runs, so "-3,5", "+." and
                        // "" pass but "1.2.3" fails.
                        regexPattern = @"^([-+]?)(\d*)([,.]?)(\d*)$";
                        break;
                    }

                case MaskType.UnsignedDecimal:
                    {
                        regexPattern = @"^(\d*)([,.]?)(\d*)$";
                        break;
                    }

                case MaskType.CustomCharacter:
                    {
                        if (string.IsNullOrWhiteSpace(CustomCharacters))
                        {
                            // This unanchored pattern matches any result that contains at least
                            // one character other than a newline, so nearly any input is accepted.
                            regexPattern = @".";
                        }
                        else
                        {
                            char[] arrcharactersAllow = CustomCharacters.ToCharArray();
                            StringBuilder formattedAllowedCharacters = new StringBuilder();

                            foreach (char c in arrcharactersAllow)
                            {
                                // ']', '\\', '^' and '-' are escaped so they stand for themselves
                                // in the character class.
                                if ("]\\^-".IndexOf(c) >= 0)
                                    formattedAllowedCharacters.Append('\\');
                                formattedAllowedCharacters.Append(c);
                            }

                            // The escaped characters form an anchored class, so CustomCharacters
                            // "a-f" yields ^[a\-f]*$, which accepts only 'a', '-' and 'f' and not
                            // the range a to f.
                            regexPattern = string.Format(@"^[{0}]*$", formattedAllowedCharacters);
                        }

                        break;
                    }

                case MaskType.UnsignedInteger:
                    {
                        regexPattern = @"^[\d]*$";
                        break;
                    }

                // All five MaskType members have their own case, so this is reached only for
                // values cast to MaskType from outside that set; those get the signed-decimal
                // rule.
                default:
                    {
                        regexPattern = @"^([-+]?)(\d*)([,.]?)(\d*)$";
                        break;
                    }
            }

            // IgnoreCase only changes the CustomCharacter class, where an allowed 'a' also admits
            // 'A'. A new Regex is built on every call.
            var regex = new System.Text.RegularExpressions.Regex(regexPattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            return regex.IsMatch(totalContent);
        }

        public enum MaskType
        {
            SignedInteger,

            UnsignedInteger,

            SignedDecimalNumber,

            UnsignedDecimal,

            CustomCharacter
        }
    }
}
