using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Telvimex.LabCore.UI.Controls.Tools
{
  /// <summary>
  /// Provides tools to work with path strings.
  /// </summary>
  public static class PathTools
  {
    /// <summary>
    /// Regex that matches any given path with or without filename, extension or fragment identifier.
    /// </summary>
    private const string AnchorAndExtensionMatchRegex = "^(?:/.+;component/)?(?<Path>[^:#]+/)*(?:(?<Filename>[^:#]+\\.(?<Extension>[^#/]*))|(?<Filename>[^#/.]+))(?:#(?<Anchor>[^/#]*))?$";
    /// <summary>
    /// Name of the capture group that contains the path part of the whole path.
    /// </summary>
    private const string PathCaptureGroup = "Path";
    /// <summary>
    /// Name of the capture group that contains the filename of the whole file.
    /// </summary>
    private const string FilenameCaptureGroup = "Filename";
    /// <summary>
    /// Name of the capture group that contains the extension part of the whole path.
    /// </summary>
    private const string ExtensionCaptureGroup = "Extension";
    /// <summary>
    /// Name of the capture group that contains the anchor of the whole path.
    /// </summary>
    private const string AnchorCaptureGroup = "Anchor";

    /// <summary>
    /// Returns the relative path of the given path.
    /// </summary>
    /// <param name="path">The path.</param>
    /// <returns>
    /// The relative path of the given path.
    /// </returns>
    public static string GetRelativePath(string path)
    {
      return GetPath(path);
    }

    /// <summary>
    /// Returns the path of the given path up to and including the filename.
    /// That is, the anchor part is removed.
    /// </summary>
    /// <param name="path">The path.</param>
    /// <returns>The path up to the xhtml or htm file, or null if there isn't any.</returns>
    public static string GetPath(string path)
    {
      // Example: "/Asm;component/help/a/test.htm#after" skips the component prefix and yields Path
      // "help/a/", Filename "test.htm", Extension "htm" and Anchor "after". A null path throws
      // ArgumentNullException.
      Match match = Regex.Match(path, AnchorAndExtensionMatchRegex);

      // The Filename group fails when the whole input does not match. For example, "C:/x.htm"
      // contains a ':' outside the component prefix, so null is returned.
      if (match.Groups[FilenameCaptureGroup].Success)
      {
        string resolvedPath = match.Groups[PathCaptureGroup].Value + match.Groups[FilenameCaptureGroup].Value;

        if (!string.IsNullOrEmpty(resolvedPath))
        {
          return resolvedPath;
        }
      }

      return null;
    }

    /// <summary>
    /// Returns the extension from the given path. E.g. htm from test.htm#after 
    /// </summary>
    /// <param name="path">The path.</param>
    /// <returns>The extension from the given path, null if no extension is present.</returns>
    public static string GetExtension(string path)
    {
      Match match = Regex.Match(path, AnchorAndExtensionMatchRegex);
      // A failed match or an empty extension gives an empty value. For example, "file." yields
      // null.
      string resolvedPath = match.Groups[ExtensionCaptureGroup].Value;
      
      if (!string.IsNullOrEmpty(resolvedPath))
      {
        return resolvedPath;
      }

      return null;
    }

    /// <summary>
    /// Returns the anchor from a given path. E.g. 'anchor' from test.htm#anchor 
    /// </summary>
    /// <param name="path">The path.</param>
    /// <returns>The anchor from the given path, null if no anchor is present.</returns>
    public static string GetAnchor(string path)
    {
      Match match = Regex.Match(path, AnchorAndExtensionMatchRegex);
      // Without a '#' the group does not match and null is returned. "test.htm#" also gives null,
      // because its anchor is empty.
      string resolvedPath = match.Groups[AnchorCaptureGroup].Value;

      if (!string.IsNullOrEmpty(resolvedPath))
      {
        return resolvedPath;
      }

      return null;
    }

    /// <summary>
    /// Resolves a relative reference for the given file.
    /// </summary>
    /// <param name="fromFile">The file that wants to resolve the relative reference.</param>
    /// <param name="relativeReference">The relative reference to resolve.</param>
    /// <returns>The resolved path reference.</returns>
    /// <exception cref="T:System.ArgumentNullException">
    /// Raised when <paramref name="fromFile"/> or <paramref name="relativeReference"/> are null.
    /// </exception>
    public static string ResolveRelativeReference(string fromFile, string relativeReference)
    {
      Guard.ArgumentIsNotNull(fromFile, () => fromFile);
      Guard.ArgumentIsNotNull(relativeReference, () => relativeReference);

      string[] fromFileParts = fromFile.Split('/');
      string[] relativeReferenceParts = relativeReference.Split('/');

      // The last segment of fromFile, its file name, is dropped, so resolution starts at its
      // folder. Example: "help/a/test.htm" with "../b/x.htm" gives "help/b/x.htm".
      var stackParts = new Stack<string>(fromFileParts.Take(fromFileParts.Length - 1));

      foreach (var relativePart in relativeReferenceParts)
      {
        if (relativePart == "..")
        {
          // A ".." that climbs above the first folder pops an empty stack, which throws
          // InvalidOperationException.
          stackParts.Pop();
        }
        else
        {
          stackParts.Push(relativePart);
        }
      }

      // A Stack enumerates from the top, so Reverse restores the root-first order before joining.
      return string.Join("/", stackParts.Reverse());
    }
  }
}
