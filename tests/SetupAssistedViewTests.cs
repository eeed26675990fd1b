using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless;
using Avalonia.Headless.XUnit;
using Avalonia.LogicalTree;
using Avalonia.ReactiveUI;
using FlutnetUI.Views;
using Xunit;
using static System.Environment;

[assembly: AvaloniaTestApplication(typeof(FlutnetUI.Tests.SetupAssistedViewTests))]

namespace FlutnetUI.Tests
{
  public class SetupAssistedViewTests
  {
    public static AppBuilder BuildAvaloniaApp() =>
      AppBuilder.Configure<App>().UseHeadless(new AvaloniaHeadlessPlatformOptions()).UseReactiveUI();

    static T[] Controls<T>(Window window) => window.GetLogicalDescendants().OfType<T>().ToArray();

    [AvaloniaFact]
    public void WindowShowsLoginShellAndItsRcFile()
    {
      // The view model reads SHELL only in its constructor, so the variable must be set before the
      // window is created.
      SetEnvironmentVariable("SHELL", "/bin/zsh");
      var boxes = Controls<TextBox>(App.CreateMainWindow());
      Assert.Equal("/bin/zsh", boxes[0].Text);
      Assert.Equal(GetFolderPath(SpecialFolder.UserProfile) + "/.zshrc", boxes[1].Text);

      SetEnvironmentVariable("SHELL", "");
      Assert.Equal("", Controls<TextBox>(App.CreateMainWindow())[1].Text);
    }

    [AvaloniaFact]
    public void BrowseButtonsFillTheirOwnBoxAndCancelKeepsIt()
    {
      var window = App.CreateMainWindow();
      string answer = null;
      ((SetupAssistedView)window.Content).ViewModel.PickFolder.RegisterHandler(context => context.SetOutput(answer));
      var boxes = Controls<TextBox>(window);
      var buttons = Controls<Button>(window);
      for (int i = 0; i < 3; i++)
      {
        answer = "/sdk/" + i;
        buttons[i].Command.Execute(null);
        // Boxes 0 and 1 hold the shell and rc file, so browse button i fills box i + 2.
        Assert.Equal(answer, boxes[i + 2].Text);
      }

      // A null answer acts as a cancelled pick, and the box must keep "/sdk/0".
      answer = null;
      buttons[0].Command.Execute(null);
      Assert.Equal("/sdk/0", boxes[2].Text);
    }

    [AvaloniaFact]
    public void SkipAndroidConfigurationGreysAndroidAndJdkBrowse()
    {
      var window = App.CreateMainWindow();
      // The first three buttons are the Flutter, Android and Java browse buttons, in that order.
      var buttons = Controls<Button>(window)[..3];
      var skip = Controls<CheckBox>(window)[0];
      skip.IsChecked = true;
      Assert.Equal(new[] { true, false, false }, buttons.Select(b => b.IsEffectivelyEnabled));
      skip.IsChecked = false;
      Assert.All(buttons, b => Assert.True(b.IsEffectivelyEnabled));
    }
  }
}
