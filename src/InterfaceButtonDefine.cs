// The namespace the button windows name in their usings; it holds nothing used here.
namespace InterfaceButtonDefine
{
}
