namespace Flops_Lib
{
}
