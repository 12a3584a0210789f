// Stand-in for Melvitia.Turtle.ControlLibrary: the callback of a dialog's OK, with what it carries.
namespace Melvitia.Turtle.ControlLibrary
{
    public delegate void DialogOkDelegateParam(object param);
}
