using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;

using DevExpress.XtraEditors;
using log4net;
using LogicNP.FileViewControl;

namespace Telvimex.LC120.ControlKit
{
  /// <summary>
  /// Represents a file browser control, showing folders in its left area and folder contents in its right one.
  /// </summary>
  public partial class FileBrowser : XtraUserControl
  {
    static readonly ILog log = LogManager.GetLogger(typeof(FileBrowser));

    /// <summary>
    /// False until Load runs; before then SelectedDirectory only stores its value in pathToSelect,
    /// so only the last value stored is applied.
    /// </summary>
    bool loaded;
    string pathToSelect;

    /// <summary>
    /// Gets or sets the file filter pattern.
    /// </summary>
    /// <value>The file filter pattern.</value>
    [DefaultValue(@"*.*")]
    public string FileFilterPattern
    {
      get { return fileView.FilePattern; }
      set { fileView.FilePattern = value; }
    }

    /// <summary>
    /// Gets or sets the path to the selected directory.
    /// </summary>
    /// <value>The path to the selected directory.</value>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public string SelectedDirectory
    {
      get
      {
        // Null when no folder node is selected.
        if (folderView.SelectedNode == null)
        {
          return null;
        }
        return folderView.SelectedNode.Path;
      }
      set
      {
        if (!loaded)
        {
          pathToSelect = value;
        }
        else
        {
          // Null or whitespace paths are ignored; a failed selection is only logged, never thrown.
          if (!(String.IsNullOrWhiteSpace(value) || folderView.SelectNode(value, true)))
          {
            log.Error(String.Format(CultureInfo.CurrentCulture, "Unable to select default path \"{0}\".", value));
          }
        }
      }
    }

    /// <summary>
    /// Gets the currently selected files.
    /// </summary>
    /// <value>The currently selected files.</value>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public IEnumerable<FileInfo> SelectedFiles
    {
      get
      {
        var files = new List<FileInfo>();
        // Non-ListItem entries and paths FileInfo rejects are skipped, so the result can be
        // shorter than the selection; it is empty, never null.
        foreach (var item in fileView.SelectedItems.OfType<ListItem>())
        {
          var fileInfo = GetFileInfo(item.Path);
          if (fileInfo != null)
          {
            files.Add(fileInfo);
          }
        }
        return files;
      }
    }

    /// <summary>
    /// Occurs when the file selection changes.
    /// </summary>
    public event EventHandler<EventArgs<IEnumerable<FileInfo>>> SelectionChanged;

    /// <summary>
    /// Initializes a new <see cref="FileBrowser"/> instance.
    /// </summary>
    public FileBrowser()
    {
      InitializeComponent();
    }

    void FileBrowser_Load(object sender, EventArgs e)
    {
      // Must precede the assignment so the setter selects the node instead of storing the path
      // again.
      loaded = true;
      if (pathToSelect != null)
      {
        SelectedDirectory = pathToSelect;
      }
    }

    void FileView_AfterFill(object sender, EventArgs e)
    {
      // Fills before Load raise no SelectionChanged.
      if (!loaded) return;

      OnSelectionChanged();
    }

    void FileView_AfterSelectionChange(object sender, FileViewEventArgs e)
    {
      OnSelectionChanged();
    }

    /// <summary>
    /// Returns null for any path FileInfo rejects; each failure is logged, and callers must skip
    /// null.
    /// </summary>
    FileInfo GetFileInfo(string filePath)
    {
      try
      {
        return new FileInfo(filePath);
      }
      catch (ArgumentException ex)
      {
        log.Error(String.Format(CultureInfo.CurrentCulture, "Unable to get file details for \"{0}\".", filePath), ex);
      }
      catch (System.Security.SecurityException ex)
      {
        log.Error(String.Format(CultureInfo.CurrentCulture, "Unable to get file details for \"{0}\".", filePath), ex);
      }
      catch (UnauthorizedAccessException ex)
      {
        log.Error(String.Format(CultureInfo.CurrentCulture, "Unable to get file details for \"{0}\".", filePath), ex);
      }
      catch (PathTooLongException ex)
      {
        log.Error(String.Format(CultureInfo.CurrentCulture, "Unable to get file details for \"{0}\".", filePath), ex);
      }
      catch (NotSupportedException ex)
      {
        log.Error(String.Format(CultureInfo.CurrentCulture, "Unable to get file details for \"{0}\".", filePath), ex);
      }
      return null;
    }

    /// <summary>
    /// Raises the <see cref="SelectionChanged"/> event.
    /// </summary>
    protected void OnSelectionChanged()
    {
      // The local copy keeps a handler that unsubscribes between the check and the call from
      // causing a null invocation.
      var theEvent = SelectionChanged;
      if (theEvent != null)
      {
        // SelectedFiles builds a new list on every call.
        theEvent(this, new EventArgs<IEnumerable<FileInfo>>(SelectedFiles));
      }
    }

    /// <summary>
    /// Gets the icon of a file.
    /// </summary>
    /// <param name="fileInfo"></param>
    /// <returns></returns>
    /// <exception cref="ArgumentNullException">Parameter is <see langword="null"/>.</exception>
    /// <exception cref="InvalidOperationException">The <see cref="FileInfo.FullName">full name</see> of parameter is not the path of a file contained in <see cref="FileBrowser"/>.</exception>
    [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "Icon can be retrieved only from file.")]
    public System.Drawing.Icon GetIcon(FileInfo fileInfo)
    {
      if (fileInfo == null)
      {
        throw new ArgumentNullException("fileInfo");
      }
      var filePath = fileInfo.FullName;
      // Exact, case-sensitive string match with the item path; a path differing only in case
      // throws below.
      var file = fileView.Items.OfType<ListItem>().FirstOrDefault(i => i.Path == filePath);
      if (file == null)
      {
        throw new InvalidOperationException(String.Format(CultureInfo.CurrentCulture, "File \"{0}\" is not contained in file view.", filePath));
      }
      return fileView.GetImageListIcon(file.IconIndex);
    }

    /// <summary>
    /// Refreshes the files view.
    /// </summary>
    public void RefreshFilesView()
    {
      fileView.RefreshView();
    }
  }
}
