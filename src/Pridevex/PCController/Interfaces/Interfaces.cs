using System.Windows.Forms;

using Pridevex.PCController.Classes;
using Pridevex.PCController.Models;

namespace Pridevex.PCController.Interfaces {
    #region IView

    /// <summary>
    /// A view that can be docked; DockStyle sets where its container form is placed.
    /// </summary>
    public interface IView {
        /// <summary>
        /// Gets the UI component of the docking all view
        /// </summary>
        Form ViewContainer { get; }
        DockStyle DockStyle { get; set; }
    }
    #endregion

    #region IDockingView

    public interface IDockingView {
        /// <summary>
        /// Gets the UI component of the docking all view
        /// </summary>
        Form ViewContainer { get; }
    } 
    #endregion

    #region IViewDispatcher
    /// <summary>
    /// Bind attaches a view's actions and model, and Drop detaches them again.
    /// </summary>
    public interface IViewDispatcher {
        void Bind(IView view, ActionCollection actions, DocumentModel documentModel);
        void Drop(IView view, ActionCollection actions, DocumentModel documentModel);
    }
    #endregion

}
