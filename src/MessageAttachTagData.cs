// The namespace the church's experience window names in its usings; it holds nothing used here.
namespace MessageAttachTagData
{
}
