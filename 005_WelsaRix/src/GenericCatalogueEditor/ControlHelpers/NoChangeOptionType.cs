/*
 * Option whose ToString returns the static Text field, initially "[No Change]".
 */
namespace WelsaRix.UserInterface.ControlHelpers
{

    internal class NoChangeOptionType
    {
        public static string Text = "[No Change]";

        public override string ToString()
        {
            return NoChangeOptionType.Text;
        }
    }

}
