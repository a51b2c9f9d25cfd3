using System.Text.RegularExpressions;
using WeldeRo.Functions.Roster.PageModels;
using Xamarin.Forms;

namespace WeldeRo.Common.Behaviors
{
    /// <summary>
    /// Strips special characters from an Editor's text. When it strips any, it first tells the
    /// page model, which then keeps the warning colour on the message box.
    /// </summary>
    public class StringSpecialCharactersRemover : Behavior<Editor>
    {
        protected override void OnAttachedTo(Editor editor)
        {
            base.OnAttachedTo(editor);
            editor.TextChanged += Editor_TextChanged;
        }

        protected override void OnDetachingFrom(Editor editor)
        {
            editor.TextChanged -= Editor_TextChanged;
            base.OnDetachingFrom(editor);
        }

        void Editor_TextChanged(object sender, TextChangedEventArgs e)
        {
            var text = e.NewTextValue ?? string.Empty;
            var cleanText = Regex.Replace(text, @"[^\w\s.,?!'-]", string.Empty);
            if (cleanText != text)
            {
                var editor = (Editor)sender;
                if (editor.BindingContext is SendMessagePageModel pageModel)
                {
                    pageModel.MessageTrimmed = true;
                    pageModel.EditorBoxColor = (Color)Application.Current.Resources["Warning"];
                }
                editor.Text = cleanText;
            }
        }
    }
}
