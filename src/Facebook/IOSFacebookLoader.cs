/*
 * Supplies the iOS Facebook implementation, adding its component through FBComponentFactory when
 * missing.
 */
using static FB;

namespace Facebook
{
	public class IOSFacebookLoader : CompiledFacebookLoader
	{
		protected override IFacebook fb
		{
			get
			{
				return FBComponentFactory.GetComponent<IOSFacebook>(IfNotExist.AddNew);
			}
		}
	}
}
