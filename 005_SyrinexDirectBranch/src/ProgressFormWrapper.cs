using System;
using Syrinex.Direct.Client;
using System.Drawing;

namespace Syrinex.Direct.Branch
{
    /// <summary>
    /// A utility class to show the splash image and hide it when the code
    /// leaves the using scope.
    /// </summary>
    public class ProgressFormWrapper : IDisposable
    {
        /// <summary>
        /// Set to false if you don't wish to have the progress form shown.
        /// </summary>
        public static bool Enabled = true;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="image"></param>
        public ProgressFormWrapper(Image image)
        {
            // The progress form is shown on construction and hidden on Dispose, so use it in a
            // using block to hide it on exceptions too. Enabled is not checked here.
            ClientUI.ShowProgressForm(image);
        }

        public void Dispose()
        {
            ClientUI.HideProgressForm();
        }
    }
}
