/*
 * Contract for drawable view parts, each tied to its owning view.
 */
namespace Misadex.ConsoleMvp.Components
{
    public interface IComponent
    {
        void Draw();

        MvpView Owner { get; }
        bool Visible { get; }
    }
}
