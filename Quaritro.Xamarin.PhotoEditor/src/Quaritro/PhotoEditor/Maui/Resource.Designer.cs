using System.CodeDom.Compiler;
using Android.Runtime;

using Microsoft.Maui;
namespace Quaritro.PhotoEditor.Maui
{
    public class Resource : global::_Microsoft.Android.Resource.Designer.Resource
    {
        public Resource()
        {
        }
    }
}
