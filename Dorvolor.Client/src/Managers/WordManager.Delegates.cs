using Microsoft.Office.Interop.Word;

// Define the events delegate
namespace Dorvolor.Client.Managers {
	/// <summary>
	/// Carries the Word Interop Document the event refers to.
	/// </summary>
	public delegate void WordEventDelegate(Document document);
}
