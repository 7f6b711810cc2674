/*
 * Exception that carries a BfpfError. Its Message is the error's text, followed by ": " and the
 * extra description when one was given, such as an option name or a pattern excerpt.
 */
using System;
namespace com.siemens.mlfw.bfpf
{
	/// <summary>
	/// Config engine product finder exception.
	/// </summary>
	public class BfpfException : Exception
	{
		private const long serialVersionUID = 1L;
		private BfpfError position;
		private string description;
		public BfpfException(BfpfError _position)
		{
			position = _position;
		}
		public BfpfException(BfpfError _position, string _description)
		{
			position = _position;
			description = _description;
		}
		internal virtual BfpfError getPosition()
		{
			return position;
		}
		internal virtual string getDescription()
		{
			return description;
		}
		public override string Message
		{
			get
			{
				if (description == null)
				{
					return position.desc;
				}
				return position.desc + ": " + description;
			}
		}
	}
}
