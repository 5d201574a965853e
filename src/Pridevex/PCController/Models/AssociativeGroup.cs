using System.Windows.Forms;

namespace Pridevex.PCController.Models
{
  /// <summary>
  /// An association group of the current node, made by DocumentModel.CreateAssociativeGroup with
  /// the model's binding context (null when the model has none).
  /// </summary>
  public class AssociativeGroup
  {
    private BindingContext mContext;

    public AssociativeGroup(BindingContext context)
    {
      mContext = context;
    }
  }
}
