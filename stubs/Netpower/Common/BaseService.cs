// Stand-in for the maker's Netpower framework (no registry serves it): the base of the program's services.
namespace Netpower.Common
{
    public abstract class BaseService
    {
    }
}
