using System.Runtime.InteropServices;

// Only the classes marked [ComVisible(true)] are seen by the native central console.
[assembly: ComVisible(false)]
[assembly: Guid("5d0c7f3e-2a41-4b8e-9c6d-7e1f0a2b3c4d")]
