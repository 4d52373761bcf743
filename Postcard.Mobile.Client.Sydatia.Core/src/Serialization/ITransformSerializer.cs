/*
 * Declares conversion of image transforms to a single string and back, with Deserialize returning
 * a List of IImageTransform.
 */
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using System.Collections.Generic;

namespace Postcard.Mobile.Client.Sydatia.Core.Serialization;

public interface ITransformSerializer
{
    string Serialize(IEnumerable<IImageTransform> transforms);

    List<IImageTransform> Deserialize(string text);
}
