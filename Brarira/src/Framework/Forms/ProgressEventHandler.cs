/*
 * Declares the signature for handlers that receive progress updates from a sender.
 */
namespace Brarira.Framework.Forms
{
	public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);
}
