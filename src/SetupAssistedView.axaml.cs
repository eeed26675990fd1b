using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Avalonia.ReactiveUI;
using FlutnetUI.ViewModels;
using ReactiveUI;

namespace FlutnetUI.Views
{
  public class SetupAssistedView : ReactiveUserControl<SetupAssistedViewModel>
  {
    public SetupAssistedView()
    {
      // Empty, but needed so ReactiveUI activates the view model with this view.
      this.WhenActivated(disposables => { });
      AvaloniaXamlLoader.Load(this);
    }
  }
}
