namespace ValraLix
{
}
