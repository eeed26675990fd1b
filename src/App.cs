using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Platform.Storage;
using Avalonia.ReactiveUI;
using Avalonia.Themes.Fluent;
using FlutnetUI.ViewModels;
using FlutnetUI.Views;

namespace FlutnetUI
{
  public class App : Application
  {
    public static void Main(string[] args)
    {
      AppBuilder.Configure<App>().UsePlatformDetect().UseReactiveUI().StartWithClassicDesktopLifetime(args);
    }

    /// <summary>
    /// Public and static so tests can build the same window and view model without a desktop
    /// lifetime.
    /// </summary>
    public static Window CreateMainWindow()
    {
      var viewModel = new SetupAssistedViewModel();
      var window = new Window
      {
        SizeToContent = SizeToContent.WidthAndHeight,
        Content = new SetupAssistedView { DataContext = viewModel }
      };
      // Registered here because the picker needs this window's StorageProvider; a cancelled picker
      // returns no folders, so the output is null.
      viewModel.PickFolder.RegisterHandler(async context =>
      {
        var folders = await window.StorageProvider.OpenFolderPickerAsync(new FolderPickerOpenOptions());
        context.SetOutput(folders.Count == 0 ? null : folders[0].TryGetLocalPath());
      });
      return window;
    }

    public override void Initialize()
    {
      Styles.Add(new FluentTheme());
    }

    public override void OnFrameworkInitializationCompleted()
    {
      // Only the classic desktop lifetime gets a main window; under other lifetimes nothing is
      // assigned.
      if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
      {
        desktop.MainWindow = CreateMainWindow();
      }
    }
  }
}
