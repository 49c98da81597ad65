namespace DranoLix.Controls.Admin
{
	using System;

	/// <summary>
	///		The arguments of the StepWiseShippingEditor's Canceled and Updated events.
	/// </summary>
	public class StepWiseShippingEditorEventArgs : EventArgs
	{
	}
}
