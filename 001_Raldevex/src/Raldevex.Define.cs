namespace Raldevex
{
}
