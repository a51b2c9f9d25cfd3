/*
 * Test helpers that walk a Xamarin.Forms element tree to find views and raise taps and clicks on
 * them as a user would.
 */
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace WeldeRo.Tests
{
    /// <summary>
    /// What a finger does on the views: finds them in the page's tree, taps and clicks them.
    /// </summary>
    static class Views
    {
        public static IEnumerable<Element> Descendants(this Element root)
        {
            // Depth-first pre-order walk: each child is yielded before its own subtree, lazily.
            foreach (var child in ((IElementController)root).LogicalChildren)
            {
                yield return child;
                foreach (var descendant in child.Descendants())
                {
                    yield return descendant;
                }
            }
        }

        public static T Named<T>(this Element root, string name) where T : Element
        {
            // Matches by namescope name resolving to the element itself, or by StyleId; Single
            // throws on zero or several matches.
            return root.Descendants().OfType<T>().Single(e => e.FindByName(name) == e || e.StyleId == name);
        }

        public static void Tap(this View view)
        {
            // Throws if the view has no TapGestureRecognizer.
            view.GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(view);
        }

        public static void Click(this Element button)
        {
            ((IButtonController)button).SendClicked();
        }

        public static Label LabelWithText(this Element root, string text)
        {
            // Returns null when no label has exactly this text.
            return root.Descendants().OfType<Label>().FirstOrDefault(l => l.Text == text);
        }
    }
}
