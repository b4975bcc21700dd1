/* Stand-in for NativeOpenGL.dll, the native OpenGL renderer, which is not rebuilt here. It exports
   the five functions that OpenGLControl calls, draws nothing and hands out no surface, so the control
   skips every frame and keeps running. */
#include <windows.h>

__declspec(dllexport) void __cdecl InitializeOpenGL(HWND hWnd)
{
}

__declspec(dllexport) void __cdecl CleanupOpenGL(void)
{
}

__declspec(dllexport) void *__cdecl GetBackBufferNoRef(void)
{
    return NULL;
}

__declspec(dllexport) void __cdecl Resize(int nWidth, int nHeight)
{
}

__declspec(dllexport) void __cdecl Render(HWND hWnd)
{
}
