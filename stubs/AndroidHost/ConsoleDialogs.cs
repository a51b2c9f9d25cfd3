// Stand-in for the Android platform's dialogs: alerts, action sheets and prompts are written on the
// console and answered on standard input; with no input they are cancelled.
using System;
using Xamarin.Forms.Internals;

namespace AndroidHost
{
    static class ConsoleDialogs
    {
        public static bool Alert(AlertArguments args)
        {
            Console.WriteLine($"Alert: {args.Title}: {args.Message} [{args.Accept}/{args.Cancel}]");
            var answer = Console.ReadLine()?.Trim();
            return args.Accept != null && (string.Equals(answer, args.Accept, StringComparison.OrdinalIgnoreCase) || string.Equals(answer, "y", StringComparison.OrdinalIgnoreCase));
        }

        public static string ActionSheet(ActionSheetArguments args)
        {
            Console.WriteLine($"Action sheet: {args.Title}: {string.Join(" / ", args.Buttons)} [{args.Cancel}]");
            var answer = Console.ReadLine()?.Trim();
            return string.IsNullOrEmpty(answer) ? args.Cancel : answer;
        }

        public static string Prompt(PromptArguments args)
        {
            Console.WriteLine($"Prompt: {args.Title}: {args.Message}");
            return Console.ReadLine()?.Trim();
        }
    }
}
