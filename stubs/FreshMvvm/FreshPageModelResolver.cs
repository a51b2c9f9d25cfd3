// Stand-in for the FreshMvvm library: the page of XPageModel is the type whose full name has
// "PageModel" replaced by "Page"; resolving binds the two and wires the page's events.
using System;
using Xamarin.Forms;

namespace FreshMvvm
{
    public static class FreshPageModelResolver
    {
        public static Page ResolvePageModel<T>() where T : FreshBasePageModel
        {
            var pageModel = FreshTinyIoC.FreshTinyIoCContainer.Current.Resolve<T>();
            var pageName = typeof(T).FullName.Replace("PageModel", "Page");
            var pageType = typeof(T).Assembly.GetType(pageName) ?? throw new InvalidOperationException(pageName + " not found");
            var page = (Page)Activator.CreateInstance(pageType);

            pageModel.WireEvents(page);
            pageModel.CurrentPage = page;
            pageModel.CoreMethods = new PageModelCoreMethods(page);
            page.BindingContext = pageModel;
            return page;
        }
    }

    public class FreshNavigationContainer : NavigationPage
    {
        public FreshNavigationContainer(Page page) : base(page)
        {
        }
    }
}
