/*
 * Name and ID inputs plus the submit button for the form.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
	public partial class SubmitVertifyView : ViewController
	{
		public InputField NameInpt;
		public InputField IDInpt;
		public Button SubmitBtn;
	}
}
