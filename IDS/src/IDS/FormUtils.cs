using System;
using System.Windows.Forms;

namespace IDS
{
	/// <summary>
	/// Each check sets or clears the error on its control, so calling several checks on one control
	/// leaves only the last message.
	/// </summary>
	public class FormUtils
	{
		/// <summary>
		/// Determines if the text in the given TextBox is a valid integer that is not negative.
		/// If not, it flags an error with a message in the ErrorProvider.
		/// </summary>
		/// <param name="textBox"></param>
		/// <param name="ep"></param>
		/// <returns>True if the TextBox is valid.</returns>
		public static bool IsGreaterThan0Int(TextBox textBox, ErrorProvider ep)
		{
			try
			{
				// Int32.Parse throws on empty, null or non-numeric text and on values outside the
				// int range; all of these land in the catch and show "Illegal Value".
				int val = Int32.Parse(textBox.Text);
				// Zero passes, so the accepted range is 0 and up even though the method name and
				// message say greater than 0.
				if (val >= 0)
				{
					// An empty string clears any error left by an earlier failed check, so the
					// same ErrorProvider can be reused across validations.
					ep.SetError(textBox, "");
					return true;
				}
				else
				{
					ep.SetError(textBox, "Value must be > 0");
				}
			}
			catch (Exception)
			{
				ep.SetError(textBox, "Illegal Value");
			}
			return false;
		}

		/// <summary>
		/// Determines if the text in the given TextBox is a valid float that is not negative.
		/// If not, it flags an error with a message in the ErrorProvider.
		/// </summary>
		/// <param name="textBox"></param>
		/// <param name="ep"></param>
		/// <returns>True if the TextBox is valid.</returns>
		public static bool IsGreaterThan0Float(TextBox textBox, ErrorProvider ep)
		{
			try
			{
				// Single.Parse uses the current culture, so the decimal separator accepted depends
				// on the machine's regional settings.
				float val = Single.Parse(textBox.Text);
				if (val >= 0)
				{
					ep.SetError(textBox, "");
					return true;
				}
				else
				{
					ep.SetError(textBox, "Value must be > 0");
				}
			}
			catch (Exception)
			{
				ep.SetError(textBox, "Illegal Value");
			}
			return false;
		}

		/// <summary>
		/// Determines if the text in the given TextBox is a valid year.
		/// The value must be a number between 1900 and 3000.
		/// If not, it flags an error with a message in the ErrorProvider.
		/// </summary>
		/// <param name="textBox"></param>
		/// <param name="ep"></param>
		/// <returns>True if the TextBox is valid.</returns>
		public static bool IsYear(TextBox textBox, ErrorProvider ep)
		{
			try
			{
				int year = Int32.Parse(textBox.Text);
				// Both bounds are exclusive: 1901 through 2999 pass, while 1900 and 3000 are
				// rejected.
				if (year > 1900 && year < 3000) // Check year
				{
					ep.SetError(textBox, "");
					return true;
				}
				else
				{
					ep.SetError(textBox, "Year must be 4 digits.");
				}
			}
			catch (Exception)
			{
				ep.SetError(textBox, "Illegal Value");
			}
			return false;
		}
		
		/// <summary>
		/// Determines if the text in the given TextBox is a valid number.
		/// If not, it flags an error with a message in the ErrorProvider.
		/// </summary>
		/// <param name="textBox"></param>
		/// <param name="ep"></param>
		/// <returns>True if the TextBox is valid.</returns>
		public static bool IsNumber(TextBox textBox, ErrorProvider ep)
		{
			try
			{
				// The parsed value is discarded; only whether parsing succeeds matters.
				double.Parse(textBox.Text);
				ep.SetError(textBox, "");
				return true;
			}
			catch (Exception)
			{
				ep.SetError(textBox, "Value must be a number.");
			}
			return false;
		}

		/// <summary>
		/// Determines if the text in the given TextBox is not empty.
		/// If not, it flags an error with a message in the ErrorProvider.
		/// </summary>
		/// <param name="textBox"></param>
		/// <param name="ep"></param>
		/// <returns>True if the TextBox is valid.</returns>
		public static bool IsNonEmpty(TextBox textBox, ErrorProvider ep)
		{
			// Whitespace-only text counts as non-empty and passes.
			if (textBox.Text == null || textBox.Text == "")
			{
				ep.SetError(textBox, "Value must be given.");
				return false;
			}
			else
			{
				ep.SetError(textBox, "");
				return true;
			}
		}

		/// <summary>
		/// Determines if the text in the given ComboBox is not empty.
		/// If not, it flags an error with a message in the ErrorProvider.
		/// </summary>
		/// <param name="cmb"></param>
		/// <param name="ep"></param>
		/// <returns>True if the ComboBox is valid.</returns>
		public static bool IsNonEmpty(ComboBox cmb, ErrorProvider ep)
		{
			if (cmb.Text == null || cmb.Text == "")
			{
				ep.SetError(cmb, "Value must be given.");
				return false;
			}
			else
			{
				ep.SetError(cmb, "");
				return true;
			}
		}
	}
}
