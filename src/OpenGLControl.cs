/*
 * Shows native OpenGL output in WPF through a D3DImage taken from the control template. Applying
 * the template finds the image and hooks Loaded and Unloaded; Loaded initializes NativeOpenGL.dll
 * with the window handle and subscribes to per-frame rendering, which renders natively and posts
 * the resulting Direct3D 9 surface to the image. Size changes are passed to the library.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Interop;
using System.Runtime.InteropServices;

namespace WpfGL
{
    public class OpenGLControl : System.Windows.Controls.Control
    {
        private System.Windows.Interop.D3DImage _Image;

        [DllImport("NativeOpenGL.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void InitializeOpenGL(System.IntPtr hWnd);

        [DllImport("NativeOpenGL.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CleanupOpenGL();

        [DllImport("NativeOpenGL.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern System.IntPtr GetBackBufferNoRef();

        [DllImport("NativeOpenGL.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void Resize(int nWidth, int nHeight);

        [DllImport("NativeOpenGL.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void Render(System.IntPtr hWnd);

        static OpenGLControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(OpenGLControl), new FrameworkPropertyMetadata(typeof(OpenGLControl)));
        }

        ~OpenGLControl()
        {
            CleanupOpenGL();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.Loaded += OnLoaded;
            this.Unloaded += OnUnloaded;

            // Null when the template has no element named DXImage or it is not a D3DImage;
            // OnLoaded then skips all native setup and nothing renders.
            _Image = this.Template.FindName("DXImage", this) as D3DImage;
        }

        private void OnLoaded(object sender, EventArgs args)
        {
            if (_Image != null)
            {
                // WPF elements have no handle of their own, so this is the handle of the top-level
                // window hosting the control.
                System.IntPtr hWnd = (PresentationSource.FromVisual(this) as HwndSource).Handle;
                InitializeOpenGL(hWnd);
                // Fires once per WPF frame on the UI thread. It is only subscribed when _Image is
                // set, so the handler can use it, and only until Unloaded.
                CompositionTarget.Rendering += OnRenderOpenGL;

            }
        }

        private void OnUnloaded(object sender, EventArgs args)
        {
            // The static Rendering event would keep the control alive and rendering once it is out of
            // its window; the next Loaded subscribes again.
            CompositionTarget.Rendering -= OnRenderOpenGL;
        }

        private void OnRenderOpenGL(object sender, EventArgs args)
        {
            // Zero once the control has left its window, until Unloaded unsubscribes this handler.
            System.IntPtr hWnd = (PresentationSource.FromVisual(this) as HwndSource)?.Handle ?? System.IntPtr.Zero;

            if (hWnd != System.IntPtr.Zero)
            {
                Render(hWnd);

                // Fetched after Render so the image gets the surface just drawn; a zero pointer
                // skips the image update for this frame.
                System.IntPtr pSurface = GetBackBufferNoRef();
                if (pSurface != System.IntPtr.Zero)
                {
                    // Lock and Unlock bracket the buffer swap so WPF does not read the surface
                    // while it changes.
                    _Image.Lock();
                    _Image.SetBackBuffer(D3DResourceType.IDirect3DSurface9, pSurface);
                    // Marks the whole image dirty, e.g. a 640×480 surface gives the rectangle
                    // (0,0,640,480), so WPF copies the full frame.
                    _Image.AddDirtyRect(new System.Windows.Int32Rect(0, 0, _Image.PixelWidth, _Image.PixelHeight));
                    _Image.Unlock();
                }
            }
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);

            // Truncated to whole pixels, e.g. 300.7 becomes 300, since the native side takes
            // integer sizes.
            int nWidth = (int)this.ActualWidth;
            int nHeight = (int)this.ActualHeight;
            Resize(nWidth, nHeight);
        }
    }
}
