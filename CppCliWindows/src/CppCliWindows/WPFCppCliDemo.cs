/*
 * Builds a three-tab WPF window in code that gathers options for CodeAnalyzer.exe, found beside
 * this assembly, and launches it with a command line assembled from the controls. The constructor
 * reads UserSettings.txt from the assembly folder into a Settings object, then builds each tab and
 * seeds its checkboxes from those values. The analysis path lives in path_, and both path text
 * boxes and both browse handlers keep it in step. Either Start button turns the checkbox states
 * into arguments, starts the analyzer and writes the current control states back to the settings
 * file; closing the window also saves them.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using WinForms = System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Data;

namespace CppCliWindows
{
  /// <summary>
  /// Main window and program entry point. Every control is a field created in the constructor and
  /// placed into the visual tree by the create and setUp methods.
  /// </summary>
  class WPFCppCliDemo : Window, IDisposable
  {
    // Window controls

    DockPanel hDockPanel;
    /// <summary>
    /// Top-level layout: the dock panel holds the status bar at the bottom and this grid, and the
    /// grid holds the tab control with its three tabs.
    /// </summary>
    Grid hGrid;
    TabControl hTabControl;
    TabItem hExecutionTab;
    TabItem hSetupTab;
    TabItem hProcModeTab;
    StatusBar hStatusBar;
    StatusBarItem hStatusBarItem;
    TextBlock hStatus;

    /// <summary>
    /// Execution tab: a path text box above a row with Browse and Start buttons. The file dialog is
    /// shared with the setup tab's Browse button.
    /// </summary>
    Grid hExecutionGrid;
    Button hExecuteViewBrowseButton_;
    Button hExecuteViewStartButton_;
    TextBox hExecuteViewTextBox_;
    WinForms.OpenFileDialog hOpenFileDialog;
    StackPanel hStackPanel1;

    /// <summary>
    /// Setup tab: pattern checkboxes and a list of chosen file names on the left, display
    /// checkboxes on the right, and a second path box that mirrors the execution one.
    /// </summary>
    Grid hSetupGrid;
    StackPanel hHdrsStack_;
    CheckBox hHdrs_;
    StackPanel hImplsStack_;
    CheckBox hImpls_;
    StackPanel hCSharpStack_;
    CheckBox hCSharp_;
    CheckBox hUPatt_;
    Label hPattLabel_;
    StackPanel hClearStack_;
    CheckBox hClear_;
    Label hPathLabel_;
    TextBox hSetupViewTextBox_;
    Grid hPathPanel_;
    CheckBox hViolations_;
    CheckBox hMetrics_;
    CheckBox hAST_;
    CheckBox hSlocs_;
    Label hHdrsLabel_;
    Label hImplsLabel_;
    Label hCSharpLabel_;
    Label hClearLabel_;
    DockPanel hUPattDock_;
    ListBox hUPattList_;
    DockPanel hButtonsDocker_;
    Button hSetupBrowseButton_;
    Button hSetupExecuteButton_;

    Label hViolationsLabel_;
    Label hMetricsLabel_;
    Label hASTLabel_;
    Label hSlocsLabel_;

    /// <summary>
    /// Display Mode tab: one checkbox per run mode, and setCmdLineArgs maps each to a command-line
    /// switch.
    /// </summary>
    Grid hModeGrid;
    CheckBox hRsltMode_;
    CheckBox hDemoMode_;
    CheckBox hDbugMode_;
    CheckBox hLogFileMode_;
    CheckBox hSprocMode_;

    /// <summary>
    /// Current analysis folder. It is written as the first line of the settings file and quoted as
    /// the first analyzer argument.
    /// </summary>
    string path_;
    /// <summary>
    /// setCmdLineArgs rebuilds this from scratch on every call, so calling it more than once before
    /// a launch gives the same string.
    /// </summary>
    string cmdLine_;
    /// <summary>
    /// Holds the values loaded from the settings file, which are read only while the views are
    /// built to seed checkboxes. Saving reads the controls, not this object.
    /// </summary>
    readonly Settings userSettings_;

    /// <summary>
    /// The order of steps matters here. Settings are loaded before any view is built because the
    /// view builders copy userSettings_ into the checkboxes. hUPattList_ is also filled from the
    /// file before setupFileList adds it to the setup tab.
    /// </summary>
    public WPFCppCliDemo()
    {
      hDockPanel = new DockPanel();
      hGrid = new Grid();
      hTabControl = new TabControl();
      hExecutionTab = new TabItem();
      hSetupTab = new TabItem();
      hProcModeTab = new TabItem();
      hStatusBar = new StatusBar();
      hStatusBarItem = new StatusBarItem();
      hStatus = new TextBlock();

      hExecutionGrid = new Grid();
      hExecuteViewBrowseButton_ = new Button();
      hExecuteViewStartButton_ = new Button();
      hExecuteViewTextBox_ = new TextBox();
      hOpenFileDialog = new WinForms.OpenFileDialog();
      hStackPanel1 = new StackPanel();

      hSetupGrid = new Grid();
      hHdrsStack_ = new StackPanel();
      hHdrs_ = new CheckBox();
      hImplsStack_ = new StackPanel();
      hImpls_ = new CheckBox();
      hCSharpStack_ = new StackPanel();
      hCSharp_ = new CheckBox();
      hUPatt_ = new CheckBox();
      hPattLabel_ = new Label();
      hClearStack_ = new StackPanel();
      hClear_ = new CheckBox();
      hPathLabel_ = new Label();
      hSetupViewTextBox_ = new TextBox();
      hPathPanel_ = new Grid();
      hViolations_ = new CheckBox();
      hMetrics_ = new CheckBox();
      hAST_ = new CheckBox();
      hSlocs_ = new CheckBox();
      hHdrsLabel_ = new Label();
      hImplsLabel_ = new Label();
      hCSharpLabel_ = new Label();
      hClearLabel_ = new Label();
      hUPattDock_ = new DockPanel();
      hUPattList_ = new ListBox();
      hButtonsDocker_ = new DockPanel();
      hSetupBrowseButton_ = new Button();
      hSetupExecuteButton_ = new Button();

      hViolationsLabel_ = new Label();
      hMetricsLabel_ = new Label();
      hASTLabel_ = new Label();
      hSlocsLabel_ = new Label();

      hModeGrid = new Grid();
      hRsltMode_ = new CheckBox();
      hDemoMode_ = new CheckBox();
      hDbugMode_ = new CheckBox();
      hLogFileMode_ = new CheckBox();
      hSprocMode_ = new CheckBox();

      userSettings_ = new Settings();

      // wire events
      Loaded += OnLoaded;
      // The handler runs on Closing, so the settings are saved while the controls still hold the
      // user's last choices.
      Closing += this.Unloading;
      // tab events
      hExecutionTab.GotFocus += this.executionTabSelected;
      hSetupTab.GotFocus += this.setupTabSelected;
      hProcModeTab.GotFocus += this.procModeTabSelected;
      // button events
      hExecuteViewStartButton_.Click += this.execute;
      hExecuteViewBrowseButton_.Click += this.browseForFolder;
      hSetupBrowseButton_.Click += this.browseForFolderEx;
      hSetupExecuteButton_.Click += this.execute;
      // textbox events
      hExecuteViewTextBox_.LostFocus += this.OnExecuteViewTextChanged;
      // Using LostFocus means path_ and the other box change only when the user leaves a box, not
      // on every keystroke.
      hSetupViewTextBox_.LostFocus += this.OnSetupViewTextChanged;

      Title = "VisualCodeAnalyzer - Static Code Analysis";
      Width = 450;
      MinWidth = 450;
      Height = 320;
      MinHeight = 320;
      Name = "MainWindow";
      // Fills userSettings_, path_ and both path boxes. setTextBlockProperties below empties the
      // execution box again, and OnLoaded restores it from path_.
      getUserSettings();

      // Add controls to parent Window

      Content = hDockPanel;
      // The status bar is added and docked before the grid because a DockPanel lets its last child
      // fill the remaining space.
      hDockPanel.Children.Add(hStatusBar);
      DockPanel.SetDock(hStatusBar, Dock.Bottom);
      hDockPanel.Children.Add(hGrid);

      // setUpTabControl creates the three tab headers, and each create method that follows fills
      // one tab's Content.
      setUpTabControl();
      setUpStatusBar();
      createExecutionView();
      createSetupView();
      createDisplayModeView();
      // Initial hint. The tab GotFocus handlers replace it with text for each tab.
      hStatus.Text = "Browse to find analysis path or enter in textbox";
    }

    private void cleanUp()
    {
    }

    /// <summary>
    /// Reads UserSettings.txt from the assembly's folder, one value per line, in a fixed order that
    /// must match saveUserSettings. The order is: path, the h, cpp, cs and user-pattern flags, the
    /// comma-separated file list, the clear flag, four display flags, then sproc, rslt, demo, dbug
    /// and logfile. Any exception while opening or reading lands in the catch block, including a
    /// missing file or a null line from a short file. The catch block then sets defaults and writes
    /// a new file.
    /// </summary>
    public void getUserSettings()
    {
      StreamReader sr = null;
      string resourcesPath = null;
      string[] fileNames = null;
      string[] splits = null;
      char[] brkchars = null;
      string temp = "";
      string upat = "";
      string path = "";
      string fn = "";
      resourcesPath = System.IO.Path.GetFullPath(
        System.Reflection.Assembly.GetExecutingAssembly().Location
      );
      resourcesPath = System.IO.Path.GetDirectoryName(resourcesPath);
      if (!Directory.Exists(resourcesPath))
        throw new Exception("invalid settings path");
      resourcesPath += @"\UserSettings.txt";
      try
      {
        sr = new StreamReader(resourcesPath);
        userSettings_.path = sr.ReadLine();
        userSettings_.h = sr.ReadLine().stringToBool();
        userSettings_.cpp = sr.ReadLine().stringToBool();
        userSettings_.cs = sr.ReadLine().stringToBool();
        userSettings_.upatt = sr.ReadLine().stringToBool();
        temp = sr.ReadLine();
        brkchars = new char[] { ',' };
        // The list line holds names joined by commas, so "a.cs,b.cs" adds two items. An empty line
        // still adds one empty entry, because Split then returns a single empty string.
        splits = temp.Split(brkchars);
        for (int i = 0; i < splits.Length; ++i)
        {
          hUPattList_.Items.Add(splits[i]);
        }
        userSettings_.cl = sr.ReadLine().stringToBool();
        userSettings_.violations = sr.ReadLine().stringToBool();
        userSettings_.metrics = sr.ReadLine().stringToBool();
        userSettings_.ast = sr.ReadLine().stringToBool();
        userSettings_.slocs = sr.ReadLine().stringToBool();
        userSettings_.sproc = sr.ReadLine().stringToBool();
        userSettings_.rslt = sr.ReadLine().stringToBool();
        userSettings_.demo = sr.ReadLine().stringToBool();
        userSettings_.dbug = sr.ReadLine().stringToBool();
        userSettings_.logfile = sr.ReadLine().stringToBool();
        sr.Close();
      }
      catch (Exception /*ex*/)
      {
        // indicates that UserSettings doesn't exist
        upat = "FolderSelection";
        // Discards any names already added from a file whose read failed partway, so the list
        // holds only the placeholder.
        hUPattList_.Items.Clear();
        fileNames = new string[] { upat };
        // The placeholder has no folder part, so the path derived here is empty. The end of the
        // method replaces path_ with userSettings_.path, the current directory.
        path = System.IO.Path.GetDirectoryName(fileNames[0]);
        for (int i = 0; i < fileNames.Length; ++i)
        {
          fn = System.IO.Path.GetFileName(fileNames[i]);
          hUPattList_.Items.Add(fn);
        }
        hExecuteViewTextBox_.Text = path;
        hSetupViewTextBox_.Text = path;
        path_ = path;
        hExecuteViewStartButton_.IsEnabled = true;
        // With the placeholder as the first item, folder mode is chosen: the three fixed pattern
        // checkboxes are ticked and the user-pattern one cleared, the same rule the browse
        // handlers use. The setup view later overwrites these values by copying userSettings_ into
        // the checkboxes.
        if (hUPattList_.Items.Count > 0)
        {
          if (hUPattList_.Items[0].ToString() == upat)
          {
            hHdrs_.IsChecked = true;
            hImpls_.IsChecked = true;
            hCSharp_.IsChecked = true;
            hUPatt_.IsChecked = false;
          }
          else
          {
            hHdrs_.IsChecked = false;
            hImpls_.IsChecked = false;
            hCSharp_.IsChecked = false;
            hUPatt_.IsChecked = true;
          }

          // These defaults seed the views, because the setup and mode builders copy the fields
          // into the checkboxes after this method returns.
          userSettings_.path = Environment.CurrentDirectory;
          userSettings_.h = true;
          userSettings_.cpp = true;
          userSettings_.cs = false;
          userSettings_.upatt = false;
          userSettings_.upattStrs = "*h, *.cpp";
          userSettings_.cl = false;
          userSettings_.violations = true;
          userSettings_.metrics = true;
          userSettings_.ast = false;
          userSettings_.slocs = false;
          userSettings_.sproc = true;
          userSettings_.rslt = true;
          userSettings_.demo  = false;
          userSettings_.dbug = false;
          userSettings_.logfile = true;
          // Closes the reader that was left open when a read failed after the file was opened.
          if (sr != null) sr.Close();
          // saveUserSettings reads the controls rather than these fields. The new file therefore
          // holds the checkbox states at this moment: the four pattern flags set just above, and
          // unchecked for every other checkbox, which is a new CheckBox's initial state.
          saveUserSettings();
        }
        else
        {
          return;
        }
      }
      // Reached after a full read or after the defaults were set. It copies the saved path into
      // the shared field and both boxes.
      path_ = userSettings_.path;
      hExecuteViewTextBox_.Text = path_;
      hSetupViewTextBox_.Text = path_;
    }

    /// <summary>
    /// Writes the controls back to UserSettings.txt, overwriting it, in the same line order
    /// getUserSettings reads. Any exception, such as an I/O failure, is caught; the writer is
    /// closed and the message is written to the console.
    /// </summary>
    public void saveUserSettings()
    {
      string resourcesPath;
      StreamWriter sw = null;
      resourcesPath = System.IO.Path.GetFullPath(
        System.Reflection.Assembly.GetExecutingAssembly().Location
      );
      resourcesPath = System.IO.Path.GetDirectoryName(resourcesPath);
      if (!Directory.Exists(resourcesPath))
        throw new Exception("invalid settings path path");
      resourcesPath += @"\UserSettings.txt";
      int numChkboxes;
      int i;
      string upattStrs = null;
      try
      {
        sw = new StreamWriter(resourcesPath);
        sw.WriteLine(path_);
        sw.WriteLine(((bool)hHdrs_.IsChecked).boolToString());
        sw.WriteLine(((bool)hImpls_.IsChecked).boolToString());
        sw.WriteLine(((bool)hCSharp_.IsChecked).boolToString());
        sw.WriteLine(((bool)hUPatt_.IsChecked).boolToString());

        numChkboxes = hUPattList_.Items.Count;
        // Joins the file list with commas and no trailing comma, the form getUserSettings splits.
        // For a.cs, b.cs and c.cs the loop writes "a.cs,b.cs," and the last item completes
        // "a.cs,b.cs,c.cs". upattStrs starts null, and string concatenation treats null as empty.
        for (i = 0; i < numChkboxes - 1; ++i)
        {
          upattStrs += hUPattList_.Items[i] + ",";
        }
        upattStrs += hUPattList_.Items[numChkboxes - 1];
        sw.WriteLine(upattStrs);
        sw.WriteLine(((bool)hClear_.IsChecked).boolToString());
        sw.WriteLine(((bool)hViolations_.IsChecked).boolToString());
        sw.WriteLine(((bool)hMetrics_.IsChecked).boolToString());
        sw.WriteLine(((bool)hAST_.IsChecked).boolToString());
        sw.WriteLine(((bool)hSlocs_.IsChecked).boolToString());
        sw.WriteLine(((bool)hSprocMode_.IsChecked).boolToString());
        sw.WriteLine(((bool)hRsltMode_.IsChecked).boolToString());
        sw.WriteLine(((bool)hDemoMode_.IsChecked).boolToString());
        sw.WriteLine(((bool)hDbugMode_.IsChecked).boolToString());
        sw.WriteLine(((bool)hLogFileMode_.IsChecked).boolToString());
        sw.Close();
      }
      catch (Exception ex)
      {
        if (sw != null) sw.Close();
        Console.Write("\n\n{0}\n", ex.Message);
      }
    }

    /// <summary>
    /// Puts the status text block into a single status bar item with small side padding.
    /// </summary>
    public void setUpStatusBar()
    {
      // This is just a sample. Many Statusbar features not shown here such as 
      // splitting the status bar into different areas.
      hStatusBar.Items.Add(hStatusBarItem);
      hStatusBarItem.Content = hStatus;
      hStatusBar.Padding = new Thickness(10, 2, 10, 2);
    }

    public void setUpTabControl()
    {
      //Place TabControl control on Grid
      hGrid.Children.Add(hTabControl);

      //Create TabItem controls (these would be child controls of the TabControl)
      hExecutionTab.Header = "Execution";
      hSetupTab.Header = "Applic Setup";
      hProcModeTab.Header = "Display Mode";

      //Add TabItems to the TabControl
      hTabControl.Items.Add(hExecutionTab);
      hTabControl.Items.Add(hSetupTab);
      hTabControl.Items.Add(hProcModeTab);
    }

    /// <summary>
    /// Wraps the execution grid in a light gray border as the tab's content. The two helpers add
    /// the rows in order, 50 pixels for the path box then 75 for the buttons, so row indexes 0 and
    /// 1 exist when their children are placed.
    /// </summary>
    public void createExecutionView()
    {
      // ExecTab holds ExecGrid, which holds TextBox and Button
      // so TextBox is a few levels under TabItem

      Border edge = null;

      edge = new Border();
      edge.BorderThickness = new Thickness(1);
      edge.Margin = new Thickness(15.0);
      edge.BorderBrush = Brushes.LightGray;
      // Child visual element within the Border
      edge.Child = hExecutionGrid;
      hExecutionTab.Content = edge;

      setTextBlockProperties();
      setButtonsProperties();
    }

    /// <summary>
    /// setUpGrid must run first, because it sets the tab content and creates the two columns. The
    /// search panel then goes into column 0 and the displays panel into column 1.
    /// </summary>
    public void createSetupView()
    {
      setUpGrid();
      setUpSearchPanel();
      setUpDisplaysPanel();
    }

    /// <summary>
    /// Fills the Display Mode tab with a vertical stack of five rows, each a checkbox and a label,
    /// inside a one-column grid. Each checkbox is seeded from the matching userSettings_ flag.
    /// </summary>
    public void createDisplayModeView()
    {
      StackPanel stackPanel;
      Border edge = null;
      StackPanel rsltStack;
      StackPanel demoStack;
      StackPanel dbugStack;
      StackPanel logFileStack;
      StackPanel sprocStack;
      Label logRslt,  logDemo, logDbug, logLogF, logSproc;
      ColumnDefinition columnDef = null;

      edge = new Border();
      edge.BorderThickness = new Thickness(1);
      edge.Margin = new Thickness(15.0);
      edge.BorderBrush = Brushes.LightGray;
      // Child visual element within the Border
      edge.Child = hModeGrid;
      hProcModeTab.Content = edge;

      // Add column to Grid
      columnDef = new ColumnDefinition();
      hModeGrid.ColumnDefinitions.Add(columnDef);
      
      logRslt = new Label();
      logRslt.Content = "Results mode";
      hRsltMode_.IsChecked = userSettings_.rslt;
      rsltStack = new StackPanel();
      rsltStack.Orientation = Orientation.Horizontal;
      rsltStack.Children.Add(hRsltMode_);
      rsltStack.Children.Add(logRslt);

      logDemo = new Label();
      logDemo.Content = "Demo mode";
      hDemoMode_.IsChecked = userSettings_.demo;
      demoStack = new StackPanel();
      demoStack.Orientation = Orientation.Horizontal;
      demoStack.Children.Add(hDemoMode_);
      demoStack.Children.Add(logDemo);

      logDbug = new Label();
      logDbug.Content = "DBug mode";
      hDbugMode_.IsChecked = userSettings_.dbug;
      dbugStack = new StackPanel();
      dbugStack.Orientation = Orientation.Horizontal;
      dbugStack.Children.Add(hDbugMode_);
      dbugStack.Children.Add(logDbug);

      logLogF = new Label();
      logLogF.Content = "Log file mode";
      hLogFileMode_.IsChecked = userSettings_.logfile;
      logFileStack = new StackPanel();
      logFileStack.Orientation = Orientation.Horizontal;
      logFileStack.Children.Add(hLogFileMode_);
      logFileStack.Children.Add(logLogF);

      logSproc = new Label();
      logSproc.Content = "Show processing mode";
      hSprocMode_.IsChecked = userSettings_.sproc;
      sprocStack = new StackPanel();
      sprocStack.Orientation = Orientation.Horizontal;
      sprocStack.Children.Add(hSprocMode_);
      sprocStack.Children.Add(logSproc);

      stackPanel = new StackPanel();
      stackPanel.Children.Add(rsltStack);
      stackPanel.Children.Add(demoStack);
      stackPanel.Children.Add(dbugStack);
      stackPanel.Children.Add(logFileStack);
      stackPanel.Children.Add(sprocStack);
      stackPanel.Orientation = Orientation.Vertical;

      stackPanel.Margin = new Thickness(30);
      Grid.SetColumn(stackPanel, 0);
      hModeGrid.Children.Add(stackPanel);
    }

    /// <summary>
    /// Builds the analyzer arguments: the quoted path first, then the file patterns, then
    /// single-letter switches in the fixed order /s, /a, /v, /m, /r, /d, /b, /f, /p. For path
    /// C:\code with *.h, *.cpp, violations and results mode ticked, the result is "C:\code" *.h
    /// *.cpp /v /r.
    /// </summary>
    public void setCmdLineArgs()
    {
      // Embedded quotes are stripped so they cannot end the quoted argument early. A null path
      // becomes an empty quoted argument.
      string argPath = path_ == null ? "" : path_.Replace("\"", "");
      // In Windows argument parsing, backslashes right before a quote escape it, so any trailing
      // backslashes are doubled. C:\src\ has one trailing backslash, giving "C:\src\\", which the
      // analyzer receives as C:\src\.
      int trailing = argPath.Length - argPath.TrimEnd('\\').Length;
      cmdLine_ = "\"" + argPath + new string('\\', trailing) + "\"";
      if (hHdrs_.IsChecked == true)
        cmdLine_ += " *.h";

      if (hImpls_.IsChecked == true)
        cmdLine_ += " *.cpp";

      if (hCSharp_.IsChecked == true)
        cmdLine_ += " *.cs";

      // Each user-chosen name is quoted with its own quotes removed. The FolderSelection
      // placeholder that the browse dialog leaves in the list is skipped, so it never reaches the
      // analyzer.
      if (hUPatt_.IsChecked == true)
      {
        for (int i = 0; i < hUPattList_.Items.Count; ++i)
        {
          if (hUPattList_.Items[i].ToString() != "FolderSelection")
            cmdLine_ += " \"" + hUPattList_.Items[i].ToString().Replace("\"", "") + "\"";
        }
      }
      if (hSlocs_.IsChecked == true)
        cmdLine_ += " /s";

      if (hAST_.IsChecked == true)
        cmdLine_ += " /a";

      if (hViolations_.IsChecked == true)
        cmdLine_ += " /v";

      if (hMetrics_.IsChecked == true)
        cmdLine_ += " /m";

      if (hRsltMode_.IsChecked == true)
        cmdLine_ += " /r";

      if (hDemoMode_.IsChecked == true)
        cmdLine_ += " /d";

      if (hDbugMode_.IsChecked == true)
        cmdLine_ += " /b";

      if (hLogFileMode_.IsChecked == true)
        cmdLine_ += " /f";

      if (hSprocMode_.IsChecked == true)
        cmdLine_ += " /p";
    }

    /// <summary>
    /// Starts CodeAnalyzer.exe from this assembly's folder without waiting for it. It then saves
    /// the settings whether or not the start succeeded.
    /// </summary>
    public void doExecute()
    {
      string resourcesPath = null;
      ProcessStartInfo procStartInfo = null;

      Console.Clear();
      procStartInfo = new ProcessStartInfo();
      // With shell execute off, FileName must name the executable itself, and the process is
      // created directly.
      procStartInfo.UseShellExecute = false;

      resourcesPath = System.IO.Path.GetFullPath(
        System.Reflection.Assembly.GetExecutingAssembly().Location
      );
        resourcesPath = System.IO.Path.GetDirectoryName(resourcesPath);
        if (!Directory.Exists(resourcesPath))
          throw new Exception("invalid analyzer path");

        // A failed start, such as a missing executable, is caught below and reported on the
        // console with the path that was tried.
        resourcesPath += @"\CodeAnalyzer.exe";
      try
      {
        resourcesPath = System.IO.Path.GetFullPath(
          resourcesPath
        );
        procStartInfo.FileName = resourcesPath;
        // The arguments are recomputed here as well as in execute, and both calls produce the same
        // string.
        setCmdLineArgs();
        procStartInfo.Arguments = cmdLine_;
        Process.Start(procStartInfo);
      }
      catch (Exception ex)
      {
        Console.Write("\n{0} = {1}", ex.Message, resourcesPath);
        Console.Write("\n{0}\n", "try rebuilding CodeAnalyzer");
      }
      saveUserSettings();
    }

    //----< button handler: starts process >--------------------------

    public void execute(object sender, RoutedEventArgs args)
    {
      // Both Start buttons share this handler. doExecute rebuilds the arguments itself, so this
      // call only refreshes cmdLine_ earlier.
      setCmdLineArgs();
      doExecute();
    }

    /// <summary>
    /// Uses a file dialog as a folder picker: the name box is preset to the FolderSelection
    /// placeholder and file checks are off. Accepting the placeholder therefore returns a path
    /// inside the chosen folder, while picking real files switches to user-pattern mode. On OK the
    /// file list is always replaced.
    /// </summary>
    public void browseForFolder(object sender, RoutedEventArgs args)
    {
      string upat = null;
      string[] fileNames = null;
      string path = null;
      WinForms.DialogResult result = WinForms.DialogResult.None;
      string fn = null;
      upat = "FolderSelection";
      hOpenFileDialog.CheckPathExists = true;
      // Turning off the existence check and name validation lets the placeholder name be accepted
      // even though no such file exists.
      hOpenFileDialog.CheckFileExists = false;
      hOpenFileDialog.ShowReadOnly = false;
      hOpenFileDialog.ReadOnlyChecked = true;
      hOpenFileDialog.ValidateNames = false;
      hOpenFileDialog.Multiselect = true;
      hOpenFileDialog.FileName = upat;
      hOpenFileDialog.InitialDirectory = hExecuteViewTextBox_.Text;
      result = hOpenFileDialog.ShowDialog();
      if (result == WinForms.DialogResult.OK)
      {
        hUPattList_.Items.Clear();
        fileNames = hOpenFileDialog.FileNames;
        // A multiple selection comes from one dialog folder, so the first name's directory becomes
        // the analysis path and only bare file names go into the list. For example,
        // C:\src\FolderSelection gives path C:\src and the list item FolderSelection.
        path = System.IO.Path.GetDirectoryName(fileNames[0]);
        for (int i = 0; i < fileNames.Length; ++i)
        {
          fn = System.IO.Path.GetFileName(fileNames[i]);
          hUPattList_.Items.Add(fn);
        }
        hExecuteViewTextBox_.Text = path;
        hSetupViewTextBox_.Text = path;
        path_ = path;
        hExecuteViewStartButton_.IsEnabled = true;
        if (hUPattList_.Items.Count > 0)
        {
          if (hUPattList_.Items[0].ToString() == upat)
          {
            hHdrs_.IsChecked = true;
            hImpls_.IsChecked = true;
            hCSharp_.IsChecked = true;
            hUPatt_.IsChecked = false;
          }
          else
          {
            hHdrs_.IsChecked = false;
            hImpls_.IsChecked = false;
            hCSharp_.IsChecked = false;
            hUPatt_.IsChecked = true;
          }
        }
      }
    }
    // a few mods here to matter whether clear SCB
    public void browseForFolderEx(object sender, RoutedEventArgs args)
    {
      string upat = null;
      string[] fileNames = null;
      string path = null;
      WinForms.DialogResult result = WinForms.DialogResult.None;
      string fn = null;

      // Setup tab variant of the browse handler. With the clear checkbox unticked, chosen names
      // are appended to the list and the path is left unchanged, so files can be collected across
      // several browses. With it ticked, the list and path are replaced as in browseForFolder.
      upat = "FolderSelection";
      hOpenFileDialog.CheckPathExists = true;
      hOpenFileDialog.CheckFileExists = false;
      hOpenFileDialog.ShowReadOnly = false;
      hOpenFileDialog.ReadOnlyChecked = true;
      hOpenFileDialog.ValidateNames = false;
      hOpenFileDialog.Multiselect = true;
      hOpenFileDialog.FileName = upat;
      hOpenFileDialog.InitialDirectory = hExecuteViewTextBox_.Text;
      result = hOpenFileDialog.ShowDialog();
      if (result == WinForms.DialogResult.OK)
      {
        if (hClear_.IsChecked == true)
          hUPattList_.Items.Clear();
        fileNames = hOpenFileDialog.FileNames;
        path = System.IO.Path.GetDirectoryName(fileNames[0]);
        for (int i = 0; i < fileNames.Length; ++i)
        {
          fn = System.IO.Path.GetFileName(fileNames[i]);
          hUPattList_.Items.Add(fn);
        }
        if (hClear_.IsChecked == true)
        {
          hExecuteViewTextBox_.Text = path;
          hSetupViewTextBox_.Text = path;
          path_ = path;
        }
        hExecuteViewStartButton_.IsEnabled = true;
        // Folder mode is chosen only when the list was just cleared and starts with the
        // placeholder. In every other case user-pattern mode is set, including an append that adds
        // the placeholder; setCmdLineArgs then drops any placeholder entries.
        if (hClear_.IsChecked == true && hUPattList_.Items[0].ToString() == upat)
        {
          hHdrs_.IsChecked = true;
          hImpls_.IsChecked = true;
          hCSharp_.IsChecked = true;
          hUPatt_.IsChecked = false;
        }
        else
        {
          hHdrs_.IsChecked = false;
          hImpls_.IsChecked = false;
          hCSharp_.IsChecked = false;
          hUPatt_.IsChecked = true;
        }
      }
    }

    /// <summary>
    /// The execution box is blanked while its view is built, after getUserSettings filled it, so
    /// the path is copied back once the window has loaded.
    /// </summary>
    public void OnLoaded(object sender, RoutedEventArgs args)
    {
      hExecuteViewTextBox_.Text = path_;
      hSetupViewTextBox_.Text = path_;
    }

    /// <summary>
    /// Saves on Closing. The close is never cancelled because args is left untouched.
    /// </summary>
    public void Unloading(object sender, System.ComponentModel.CancelEventArgs args)
    {
      saveUserSettings();
    }

    /// <summary>
    /// Both boxes feed path_ when they lose focus and copy it into the other box, so whichever box
    /// was edited last wins.
    /// </summary>
    public void OnExecuteViewTextChanged(object sender, RoutedEventArgs args)
    {
      path_ = hExecuteViewTextBox_.Text;
      hSetupViewTextBox_.Text = path_;
    }
    public void OnSetupViewTextChanged(object sender, RoutedEventArgs args)
    {
      path_ = hSetupViewTextBox_.Text;
      hExecuteViewTextBox_.Text = path_;
    }

    /// <summary>
    /// Row 0 of the execution grid is 50 pixels high and holds the bordered path box, which is 25
    /// pixels high.
    /// </summary>
    private void setTextBlockProperties()
    {
      Border border;
      RowDefinition rowDef = null;

      rowDef = new RowDefinition();
      rowDef.Height = new GridLength(50);
      hExecutionGrid.RowDefinitions.Add(rowDef);
      hExecutionGrid.Margin = new Thickness(40);

      border = new Border();
      border.BorderThickness = new Thickness(1);
      border.BorderBrush = Brushes.Black;
      border.Height = 25;
      border.Child = hExecuteViewTextBox_;
      hExecuteViewTextBox_.Padding = new Thickness(2);
      // This empties the path that getUserSettings placed here, and OnLoaded puts it back.
      hExecuteViewTextBox_.Text = "";
      hExecuteViewTextBox_.FontFamily = new FontFamily("Tahoma");
      hExecuteViewTextBox_.FontWeight = FontWeights.Normal;
      hExecuteViewTextBox_.FontSize = 14;

      Grid.SetRow(border, 0);
      hExecutionGrid.Children.Add(border);
    }

    /// <summary>
    /// Row 1, 75 pixels high: Browse and Start centred in a horizontal stack with a 40-pixel label
    /// as a gap.
    /// </summary>
    private void setButtonsProperties()
    {
      Label spacer;
      RowDefinition rowDef = null;

      rowDef = new RowDefinition();
      rowDef.Height = new GridLength(75);
      hExecutionGrid.RowDefinitions.Add(rowDef);

      hExecuteViewBrowseButton_.Content = "Browse";
      hExecuteViewBrowseButton_.Width = 90;
      hExecuteViewBrowseButton_.Height = 20;
      hExecuteViewStartButton_.Content = "Start Analysis";
      hExecuteViewStartButton_.Width = 90;
      hExecuteViewStartButton_.Height = 20;
      hExecuteViewStartButton_.IsEnabled = true;

      hStackPanel1.Children.Add(hExecuteViewBrowseButton_); //--< add Button to StackPanel >--
      spacer = new Label();
      spacer.Width = 40;
      hStackPanel1.Children.Add(spacer);
      hStackPanel1.Children.Add(hExecuteViewStartButton_); //--< add Button to StackPanel >--
      hStackPanel1.Orientation = Orientation.Horizontal;
      hStackPanel1.HorizontalAlignment = HorizontalAlignment.Center;

      Grid.SetRow(hStackPanel1, 1);
      hExecutionGrid.Children.Add(hStackPanel1); //--< add Stackpanel to Grid >--
    }

    /// <summary>
    /// The left column keeps the default star width and takes the remaining space. The right column
    /// is fixed at 250 pixels for the displays panel.
    /// </summary>
    private void setUpGrid()
    {
      ColumnDefinition columnDef = null;

      hSetupGrid.Margin = new Thickness(10);
      hSetupTab.Content = hSetupGrid;

      columnDef = new ColumnDefinition();
      columnDef.Name = "ColumnLeft";
      hSetupGrid.ColumnDefinitions.Add(columnDef);

      columnDef = new ColumnDefinition();
      columnDef.Name = "Column2";
      columnDef.Width = new GridLength(250, GridUnitType.Pixel);
      hSetupGrid.ColumnDefinitions.Add(columnDef);
    }

    /// <summary>
    /// Binds the file list's height one way to the window's ActualHeight through HeightConverter.
    /// The PropertyPath assigned below replaces the "Value" path given to the constructor.
    /// </summary>
    private void setUpBinding()
    {
      Binding binding = null;

      binding = new Binding("Value");
      binding.Source = this;
      binding.Converter = new HeightConverter();
      binding.Path = new PropertyPath(FrameworkElement.ActualHeightProperty);
      binding.Mode = BindingMode.OneWay;
      binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
      // The binding replaces the fixed height of 70 that setupFileList set as the list's local
      // value.
      BindingOperations.SetBinding(hUPattList_, ListBox.HeightProperty, binding);
    }

    /// <summary>
    /// Builds the setup tab's button row, spacer, Browse, spacer, Start, in a dock panel aligned to
    /// the left.
    /// </summary>
    private void setUpSearchButtons()
    {
      Label spacer = null;
      Label spacer1 = null;
      hSetupBrowseButton_.Content = "Browse";
      hSetupBrowseButton_.Height = 20;
      hSetupBrowseButton_.Width = 90;
      hSetupExecuteButton_.Content = "Start Analysis";
      hSetupExecuteButton_.Height = 20;
      hSetupExecuteButton_.Width = 90;
      spacer = new Label();
      spacer.Width = 16;
      spacer1 = new Label();
      spacer.Width = 16;
      hButtonsDocker_.SetValue(DockPanel.HorizontalAlignmentProperty, HorizontalAlignment.Left);
      hButtonsDocker_.Children.Add(spacer);
      hButtonsDocker_.Children.Add(hSetupBrowseButton_);
      hButtonsDocker_.Children.Add(spacer1);
      hButtonsDocker_.Children.Add(hSetupExecuteButton_);
    }

    /// <summary>
    /// Places the user-pattern checkbox in a dock panel with the file list beside it, and builds
    /// the clear-on-browse row. Both checkboxes are seeded from userSettings_.
    /// </summary>
    private void setupFileList()
    {
      hUPatt_.IsChecked = userSettings_.upatt;
      hUPatt_.SetValue(DockPanel.HorizontalAlignmentProperty, HorizontalAlignment.Left);
      hUPattDock_.Children.Add(hUPatt_);
      hUPattList_.Height = 70;
      hUPattDock_.Children.Add(hUPattList_);

      hClearLabel_.Content = "clear file list on browse";
      hClear_.IsChecked = userSettings_.cl;
      // setupFileSearch must call this method before it adds hClearStack_ to its stack. Otherwise
      // the empty panel created in the constructor would be shown instead of this one.
      hClearStack_ = new StackPanel();
      hClearStack_.Orientation = Orientation.Horizontal;
      hClearStack_.Children.Add(hClear_);
      hClearStack_.Children.Add(hClearLabel_);
    }

    /// <summary>
    /// Assembles the left column of the setup tab in a bordered stack placed in column 0. Top to
    /// bottom it holds the patterns heading and checkboxes, the file list, the clear option, the
    /// buttons, then the path label and box, with 10-pixel spacers between.
    /// </summary>
    private void setupFileSearch()
    {
      StackPanel stackPanel;
      Border border;
      Label spacer1 = null;
      Label spacer2;
      Label spacer3 = null;

      // These helpers create and fill the panels stacked below, so they must run before the
      // Children.Add calls.
      setupFileList();
      setUpSearchButtons();
      setUpPathPanel();

      // spacers
      spacer1 = new Label();
      spacer1.Content = "";
      spacer1.Height = 10;
      spacer3 = new Label();
      spacer3.Height = 10;
      spacer2 = new Label();
      spacer2.Height = 10;

      stackPanel = new StackPanel();
      stackPanel.Children.Add(hPattLabel_);
      stackPanel.Children.Add(hHdrsStack_);
      stackPanel.Children.Add(hImplsStack_);
      stackPanel.Children.Add(hCSharpStack_);
      stackPanel.Children.Add(hUPattDock_);
      stackPanel.Children.Add(spacer1);
      stackPanel.Children.Add(hClearStack_);
      stackPanel.Children.Add(spacer3);
      stackPanel.Children.Add(hButtonsDocker_);
      stackPanel.Children.Add(spacer2);
      stackPanel.Children.Add(hPathLabel_);
      stackPanel.Children.Add(hPathPanel_);
      stackPanel.Orientation = Orientation.Vertical;
      stackPanel.Margin = new Thickness(10);
      stackPanel.Name = "StackPanelLeft";

      border = new Border();
      border.Child = stackPanel;
      border.BorderBrush = Brushes.LightGray;
      border.BorderThickness = new Thickness(1);
      border.MinWidth = 200;

      // space on either side of Border
      border.Margin = new Thickness(5);

      Grid.SetColumn(border, 0);
      hSetupGrid.Children.Add(border);

      // The binding is set last, after hUPattList_ is in the tree and its fixed height has been
      // assigned.
      setUpBinding();
    }

    /// <summary>
    /// Styles the setup tab's path box like the execution one and puts it in its own grid below the
    /// analysis path label.
    /// </summary>
    private void setUpPathPanel()
    {
      hPathLabel_.Content = "analysis path";
      hSetupViewTextBox_.Padding = new Thickness(2);
      hSetupViewTextBox_.FontFamily = new FontFamily("Tahoma");
      hSetupViewTextBox_.FontWeight = FontWeights.Normal;
      hSetupViewTextBox_.FontSize = 14;

      hPathPanel_.Children.Add(hSetupViewTextBox_);
    }

    /// <summary>
    /// Builds the heading and the three fixed pattern rows, seeding each checkbox from its
    /// userSettings_ flag. setupFileSearch later stacks these panels, so this runs first.
    /// </summary>
    private void setUpPatternsStacks()
    {
      hPattLabel_.Content = "Search Parameters";
      hPattLabel_.FontSize = 16;
      hPattLabel_.Margin = new Thickness(10);

      hHdrsLabel_.Content = "*.h";
      hHdrs_.IsChecked = userSettings_.h;
      hHdrsStack_.Orientation = Orientation.Horizontal;
      hHdrsStack_.Children.Add(hHdrs_);
      hHdrsStack_.Children.Add(hHdrsLabel_);

      hImplsLabel_.Content = "*.cpp";
      hImpls_.IsChecked = userSettings_.cpp;
      hImplsStack_.Orientation = Orientation.Horizontal;
      hImplsStack_.Children.Add(hImpls_);
      hImplsStack_.Children.Add(hImplsLabel_);

      hCSharpLabel_.Content = "*.cs";
      hCSharp_.IsChecked = userSettings_.cs;
      hCSharpStack_.Orientation = Orientation.Horizontal;
      hCSharpStack_.Children.Add(hCSharp_);
      hCSharpStack_.Children.Add(hCSharpLabel_);
    }

    private void setUpSearchPanel()
    {
      setUpPatternsStacks();
      setupFileSearch();
    }

    /// <summary>
    /// Fills column 1 of the setup tab with the four display checkboxes, each seeded from
    /// userSettings_. setCmdLineArgs maps them to /v, /m, /a and /s.
    /// </summary>
    private void setUpDisplaysPanel()
    {
      StackPanel stackPanel;
      Border border;
      Label spacer1;
      StackPanel violationsStack;
      StackPanel metricsStack;
      StackPanel ASTStack;
      StackPanel SlocsStack;

      Label checkboxLabels = null;

      checkboxLabels = new Label();
      checkboxLabels.Content = "Detailed Displays";
      checkboxLabels.FontSize = 16;
      checkboxLabels.Margin = new Thickness(10);

      hViolationsLabel_.Content = "Show Violations Summary";
      hViolations_.IsChecked = userSettings_.violations;
      violationsStack = new StackPanel();
      violationsStack.Orientation = Orientation.Horizontal;
      violationsStack.Children.Add(hViolations_);
      violationsStack.Children.Add(hViolationsLabel_);

      hMetricsLabel_.Content = "Metrics display";
      hMetrics_.IsChecked = userSettings_.metrics;
      metricsStack = new StackPanel();
      metricsStack.Orientation = Orientation.Horizontal;
      metricsStack.Children.Add(hMetrics_);
      metricsStack.Children.Add(hMetricsLabel_);

      hASTLabel_.Content = "AST display";
      hAST_.IsChecked = userSettings_.ast;
      ASTStack = new StackPanel();
      ASTStack.Orientation = Orientation.Horizontal;
      ASTStack.Children.Add(hAST_);
      ASTStack.Children.Add(hASTLabel_);

      hSlocsLabel_.Content = "Slocs display";
      hSlocs_.IsChecked = userSettings_.slocs;
      SlocsStack = new StackPanel();
      SlocsStack.Orientation = Orientation.Horizontal;
      SlocsStack.Children.Add(hSlocs_);
      SlocsStack.Children.Add(hSlocsLabel_);

      spacer1 = new Label();
      spacer1.Content = "";
      spacer1.Margin = new Thickness(5);
      spacer1.HorizontalAlignment = HorizontalAlignment.Left;

      stackPanel = new StackPanel();
      stackPanel.Children.Add(checkboxLabels);
      stackPanel.Children.Add(violationsStack);
      stackPanel.Children.Add(metricsStack);
      stackPanel.Children.Add(ASTStack);
      stackPanel.Children.Add(SlocsStack);
      stackPanel.Children.Add(spacer1);
      stackPanel.Orientation = Orientation.Vertical;
      stackPanel.Margin = new Thickness(10);

      border = new Border();
      border.Child = stackPanel;
      border.BorderBrush = Brushes.LightGray;
      border.BorderThickness = new Thickness(1);
      border.MinWidth = 200;
      border.Margin = new Thickness(5);

      Grid.SetColumn(border, 1);
      hSetupGrid.Children.Add(border);
    }

    // TabItem events
    private void executionTabSelected(object sender, RoutedEventArgs args)
    {
      // Each tab's GotFocus sets a window size and a hint. The width of 400 requested here is
      // below the window's MinWidth of 450, which WPF applies instead.
      this.Width = 400;
      this.Height = 320;
      hStatus.Text = "Browse to find analysis path or enter in textbox, then start";
    }
    private void setupTabSelected(object sender, RoutedEventArgs args)
    {
      // The larger size gives room for the setup tab's two columns, the right one fixed at 250
      // pixels.
      this.Width = 600;
      this.Height = 500;
      hStatus.Text = "Use pattern settings and browse for path, or browse for files.";
    }
    private void procModeTabSelected(object sender, RoutedEventArgs args)
    {
      // As on the execution tab, the requested width of 400 is raised to the MinWidth of 450.
      this.Width = 400;
      this.Height = 320;
      hStatus.Text = "Typically set Results Mode and LogFile Mode - use either Results or Demo or Debug";
    }

    /// <summary>
    /// No finalizer is declared, so disposing is true only when this is called from Dispose(). That
    /// path runs cleanUp, whose body is empty.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        cleanUp();
      }
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// WPF requires the UI thread to be a single-threaded apartment. Run shows the window and
    /// blocks until the application shuts down.
    /// </summary>
    [STAThread]
    static void Main()
    {
      new Application().Run(new WPFCppCliDemo());
    }
  }
}
