/*
 * Checks ASP.NET input controls for required values, painting each one light yellow when it fails
 * and white when it passes, so one call both reports and shows the result. The boolean methods are
 * meant to be combined by callers, as LiveClassWarning.ValidateFields does with &=. The float
 * method returns a number rather than a flag.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;

namespace BRADAVAN.RENTERO.Manager.UI.Classes
{
    public class FormValidator
    {
        /// <summary>
        /// A text box passes only when its text is non-empty after trimming, so "   " fails.
        /// </summary>
        public static bool ValidateTextBox(TextBox textBox)
        {
            bool isValid = true;
            if (textBox.Text.Trim() == string.Empty)
            {
                textBox.BackColor = Color.LightYellow;
                isValid = false;
            }
            else
            {
                textBox.BackColor = Color.White;
                isValid = true;
            }
            return isValid;
        }

        /// <summary>
        /// Returns the parsed value when it lies in 0 to 100 inclusive. Text that does not parse,
        /// or falls outside that range, returns -1 with a yellow background. An empty box returns 0
        /// with a white background, the same result as a typed "0". For example, "42.5" gives 42.5
        /// and "150" gives -1.
        /// </summary>
        public static Single ValidateTextBoxForFloat(TextBox textBox)
        {
            Single resultFloat = 0;
            if (!string.IsNullOrEmpty(textBox.Text.Trim()))
            {
                if (!Single.TryParse(textBox.Text.Trim(), out resultFloat))
                {
                    textBox.BackColor = Color.LightYellow;
                    resultFloat = -1;
                }
                else
                {
                    if (resultFloat > 100 || resultFloat < 0)
                    {
                        textBox.BackColor = Color.LightYellow;
                        resultFloat = -1;
                    }
                    else
                    {
                        textBox.BackColor = Color.White;
                    }
                }
            }
            else
            {
                textBox.BackColor = Color.White;
            }

            return resultFloat;
        }

        /// <summary>
        /// Index 0 counts as no choice, so the first item serves as a placeholder; an empty list
        /// has SelectedIndex -1 and also fails.
        /// </summary>
        public static bool ValidateDropdownList(DropDownList dropDownList)
        {
            bool isValid = true;
            if (dropDownList.SelectedIndex < 1)
            {
                dropDownList.BackColor = Color.LightYellow;
                isValid = false;
            }
            else
            {
                dropDownList.BackColor = Color.White;
                isValid = true;
            }
            return isValid;
        }

        /// <summary>
        /// Passes as soon as any item is checked; a list with no items fails.
        /// </summary>
        public static bool ValidateCheckBoxList(CheckBoxList checkBoxList)
        {
            bool isValid = false;
            foreach (ListItem item in checkBoxList.Items)
            {
                if (item.Selected)
                {
                    isValid = true;
                    break;
                }
            }

            if (!isValid)
            {
                checkBoxList.BackColor = Color.LightYellow;
                isValid = false;
            }
            else
            {
                checkBoxList.BackColor = Color.White;
                isValid = true;
            }
            return isValid;
        }
    }
}
