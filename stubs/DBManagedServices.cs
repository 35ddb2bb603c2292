// Stand-in for the host's database services: the generators the type selector asks for, each
// made for one document. The host's image and description rendering is not rebuilt.
using System;

namespace DBManagedServices
{
  public class PreviewImageGenerator
  {
    PreviewImageGenerator(IntPtr document) { Document = document; }

    public IntPtr Document { get; }

    /// <summary>A generator for the document, or null when none is open.</summary>
    public static PreviewImageGenerator getImageGenerator(IntPtr document)
    {
      return document == IntPtr.Zero ? null : new PreviewImageGenerator(document);
    }
  }

  public class DescriptionGenerator
  {
    DescriptionGenerator(IntPtr document) { Document = document; }

    public IntPtr Document { get; }

    /// <summary>A generator for the document, or null when none is open.</summary>
    public static DescriptionGenerator getDescriptionGenerator(IntPtr document)
    {
      return document == IntPtr.Zero ? null : new DescriptionGenerator(document);
    }
  }
}
