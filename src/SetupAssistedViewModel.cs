using System;
using System.IO;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ReactiveUI;

namespace FlutnetUI.ViewModels
{
  public class SetupAssistedViewModel : ReactiveObject
  {
    string _flutterLocation = "";
    string _androidLocation = "";
    string _javaLocation = "";
    bool _skipAndroidConfiguration;

    public SetupAssistedViewModel()
    {
      // An unset SHELL becomes empty, so CurrentShell is never null and the Length check below is
      // valid.
      CurrentShell = Environment.GetEnvironmentVariable("SHELL") ?? "";
      // The rc file is named after the shell's file name, e.g. SHELL=/bin/zsh gives ~/.zshrc; it
      // stays empty when SHELL is empty or unset.
      CurrentShellConfigurationFile = CurrentShell.Length == 0 ? "" :
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), $".{Path.GetFileName(CurrentShell)}rc");

      // Android and Java browsing are enabled only while SkipAndroidConfiguration is false;
      // Flutter browsing is always enabled.
      var androidEnabled = this.WhenAnyValue(x => x.SkipAndroidConfiguration, skip => !skip);
      BrowseFlutterLocation = ReactiveCommand.CreateFromTask(async () => FlutterLocation = await BrowseFolder(FlutterLocation));
      BrowseAndroidLocation = ReactiveCommand.CreateFromTask(async () => AndroidLocation = await BrowseFolder(AndroidLocation), androidEnabled);
      BrowseJavaLocation = ReactiveCommand.CreateFromTask(async () => JavaLocation = await BrowseFolder(JavaLocation), androidEnabled);
    }

    // Null when the pick is cancelled.
    public Interaction<Unit, string> PickFolder { get; } = new Interaction<Unit, string>();

    /// <summary>
    /// Shell details are shown on every OS except Windows.
    /// </summary>
    public bool ShellInfoVisible { get; } = !OperatingSystem.IsWindows();
    public string CurrentShell { get; }
    public string CurrentShellConfigurationFile { get; }

    public string FlutterLocation
    {
      get => _flutterLocation;
      set => this.RaiseAndSetIfChanged(ref _flutterLocation, value);
    }

    public string AndroidLocation
    {
      get => _androidLocation;
      set => this.RaiseAndSetIfChanged(ref _androidLocation, value);
    }

    public string JavaLocation
    {
      get => _javaLocation;
      set => this.RaiseAndSetIfChanged(ref _javaLocation, value);
    }

    public bool SkipAndroidConfiguration
    {
      get => _skipAndroidConfiguration;
      set => this.RaiseAndSetIfChanged(ref _skipAndroidConfiguration, value);
    }

    public ReactiveCommand<Unit, string> BrowseFlutterLocation { get; }
    public ReactiveCommand<Unit, string> BrowseAndroidLocation { get; }
    public ReactiveCommand<Unit, string> BrowseJavaLocation { get; }

    /// <summary>
    /// A null answer, meaning a cancelled pick, returns the current value, so cancelling leaves the
    /// location unchanged.
    /// </summary>
    async Task<string> BrowseFolder(string current) => await PickFolder.Handle(Unit.Default) ?? current;
  }
}
