/*
 * Declares an empty view-model class with no members of its own beyond what BaseViewModel
 * provides.
 */
namespace JalriRen.ViewModels.Common
{
    internal sealed class CommonDialogs : BaseViewModel
    {

    }
}
