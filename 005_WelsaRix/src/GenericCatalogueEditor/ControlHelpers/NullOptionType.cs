/*
 * Option whose ToString returns the static Text field, initially "[Omit]".
 */
namespace WelsaRix.UserInterface.ControlHelpers
{

    internal class NullOptionType
    {
        public static string Text = "[Omit]";

        public override string ToString()
        {
            return NullOptionType.Text;
        }
    }

}
