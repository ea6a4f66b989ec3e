/*
 * Builds a process-wide cache of 16-pixel WPF image sources from every static Icon or Bitmap
 * property of SharedResource, keyed by the lowercased property name, and keeps the raw resource
 * objects alongside them. The first constructor call fills both static dictionaries, and later
 * calls find the cache non-empty and return at once. GetImageForNode turns a node's IconType into
 * a key, adding its open or closed state for expandable nodes, and looks it up. The indexer
 * returns the raw resource. Conversion runs from resource to memory stream to the first decoded
 * frame.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Resources;

namespace TalviVel.UI.Shared.Windows
{
  public class BrowseImageSource : IBrowseImageSource
  {
    /// <summary>
    /// Shared by every instance and filled once, with lowercased keys, so every lookup must
    /// lowercase its key too.
    /// </summary>
    private static Dictionary<string, ImageSource> iconStates = new Dictionary<string, ImageSource>();
    private static Dictionary<string, MarshalByRefObject> images = new Dictionary<string, MarshalByRefObject>();

    public BrowseImageSource()
    {
      if (BrowseImageSource.iconStates.Count > 0)
        return;
      foreach (PropertyInfo property in typeof (SharedResource).GetProperties(BindingFlags.Static | BindingFlags.Public))
      {
        object objNext = property.GetValue(null, null);
        if (objNext is Icon || objNext is Bitmap)
        {
          BrowseImageSource.iconStates[property.Name.ToLower()] = BrowseImageSource.StreamToIconImageSource(BrowseImageSource.ImageResourceToStream((MarshalByRefObject) objNext), IconSizeEnum.size16);
          BrowseImageSource.images[property.Name.ToLower()] = (MarshalByRefObject) objNext;
        }
      }
    }

    public MarshalByRefObject this[string key]
    {
      get
      {
        try
        {
          // The key is lowercased here, so callers may pass the IconType name in any case.
          return BrowseImageSource.images[key.ToLower()];
        }
        catch (KeyNotFoundException ex)
        {
          throw new KeyNotFoundException("Missing resource '" + key.ToLower() + "'", (Exception) ex);
        }
      }
    }

    public ImageSource GetImageForNode(INode node)
    {
      if (node == null)
        throw new ArgumentNullException();
      string iconNamePrefix = node.IconType.ToString().ToLower() + "_";
      // Expandable nodes get a state suffix. For an IconType named Folder, an opened node looks up
      // "folder_open" and a closed one "folder_closed". All other nodes use the bare lowercased
      // name.
      string iconKey = !(node is IExpandableNode) ? node.IconType.ToString().ToLower() : (((IExpandableNode) node).Opened ? iconNamePrefix + "open" : iconNamePrefix + "closed");
      try
      {
        return BrowseImageSource.iconStates[iconKey];
      }
      catch (KeyNotFoundException ex)
      {
        throw new KeyNotFoundException("Missing resource '" + iconKey + "'", (Exception) ex);
      }
    }

    public static Stream ImageResourceToStream(MarshalByRefObject image)
    {
      Stream stream = new MemoryStream();
      try
      {
        // Icons and bitmaps save differently; a bitmap keeps its own raw format so the decoder can
        // read it back.
        if (image is Icon)
          (image as Icon).Save(stream);
        else
          (image as Bitmap).Save(stream, (image as Bitmap).RawFormat);
      }
      catch (Exception ex)
      {
        throw new OperationCanceledException("Could not save Image to stream.", ex);
      }
      stream.Position = 0L;
      return stream;
    }

    public static ImageSource StreamToIconImageSource(Stream bitmapStream)
    {
      return BrowseImageSource.StreamToIconImageSource(bitmapStream, IconSizeEnum.size_none);
    }

    public static ImageSource StreamToIconImageSource(Stream bitmapStream, IconSizeEnum iconSize)
    {
      // OnLoad caching reads all the image data now, so the returned frame does not depend on the
      // stream afterwards.
      BitmapDecoder bitmapDecoder = BitmapDecoder.Create(bitmapStream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
      System.Windows.Controls.Image image = new System.Windows.Controls.Image();
      image.BeginInit();
      // With size_none the first frame keeps its own pixel size; any other enum value is cast to a
      // number and used for both height and width.
      image.Height = (double) (iconSize == IconSizeEnum.size_none ? bitmapDecoder.Frames[0].Height : (long) iconSize);
      image.Width = (double) (iconSize == IconSizeEnum.size_none ? bitmapDecoder.Frames[0].Width : (long) iconSize);
      image.Source = iconSize == IconSizeEnum.size_none ? (ImageSource) bitmapDecoder.Frames[0] : (ImageSource) new TransformedBitmap(bitmapDecoder.Frames[0], new ScaleTransform(image.Width / bitmapDecoder.Frames[0].PixelWidth, image.Height / bitmapDecoder.Frames[0].PixelHeight));
      image.EndInit();
      return image.Source;
    }
  }
}
