// Stand-in for FFImageLoading.Svg.Forms, which the registry does not serve: an Image; nothing is
// drawn here.
using Xamarin.Forms;

namespace FFImageLoading.Svg.Forms
{
    public class SvgCachedImage : Image
    {
    }
}
