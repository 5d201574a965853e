/*
 * Two data source states, None and Updating; None is zero, the default.
 */
namespace Pridevex.PCController.Models {
    public enum DataSourceStates {
        None,
        Updating
    }
}
