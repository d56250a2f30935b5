/*
 * Rule panel with no members of its own; all behaviour comes from UILBBase.
 */
namespace Pelvevan.Hall {
        public class UILBRule : UILBBase {
        }
}
