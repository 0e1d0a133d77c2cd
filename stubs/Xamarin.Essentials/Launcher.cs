// Stand-in for Xamarin.Essentials' Launcher: the served package's netstandard build throws
// NotImplementedInReferenceAssemblyException off a phone. It hands the URI to the platform's browser
// through Xamarin.Forms.
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        public static Task OpenAsync(Uri uri)
        {
#pragma warning disable CS0618 // Device.OpenUri is the platform's own way to open a URI.
            Device.OpenUri(uri);
#pragma warning restore CS0618
            return Task.CompletedTask;
        }
    }
}
