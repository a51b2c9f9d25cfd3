// Stand-in for the FreshMvvm library: navigation from a page model goes through its page's
// Navigation.
using System.Threading.Tasks;
using Xamarin.Forms;

namespace FreshMvvm
{
    public class PageModelCoreMethods
    {
        readonly Page _page;

        public PageModelCoreMethods(Page page)
        {
            _page = page;
        }

        public Task PushPageModel<T>(object data = null, bool modal = false, bool animate = true) where T : FreshBasePageModel
        {
            // The data argument is ignored here, while FreshMvvm hands it to the new page model's
            // Init.
            var page = FreshPageModelResolver.ResolvePageModel<T>();
            return modal ? _page.Navigation.PushModalAsync(page, animate) : _page.Navigation.PushAsync(page, animate);
        }

        public Task PopPageModel(bool modal = false, bool animate = true)
        {
            return modal ? _page.Navigation.PopModalAsync(animate) : _page.Navigation.PopAsync(animate);
        }

        public Task PopToRoot(bool animate)
        {
            return _page.Navigation.PopToRootAsync(animate);
        }
    }
}
