/*
 * Empty Unity Start hook in this view's partial class; it does nothing.
 */
using QFramework;

namespace SolleVel
{
	public partial class AboutUsInfoView : ViewController
	{
		private void Start()
		{
		}
	}
}
