// TeamOrganize_TopWindow.cs names this namespace of a device library in a using line and uses
// nothing of it; the empty namespace lets that line compile.
namespace QuavoTec.Device
{
}
