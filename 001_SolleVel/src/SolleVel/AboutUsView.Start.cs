/*
 * Empty Unity Start hook in this view's partial class; it does nothing.
 */
using QFramework;

namespace SolleVel
{
	public partial class AboutUsView : ViewController
	{
		private void Start()
		{
		}
	}
}
