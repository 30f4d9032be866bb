using Calleno.OpenCNC;
namespace Calleno.OpenCNC
{
}
