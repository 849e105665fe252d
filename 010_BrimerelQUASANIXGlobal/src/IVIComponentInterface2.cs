using System;
using System.Drawing;
using System.Windows.Forms;

namespace Brimerel.QUASANIX.Global
{
    /// <summary>
    /// Replacement interface for IVIComponentInterface which is a non-interop enabled interface with an IntPtr
    /// parameter as the first parameter to CreateVisual.
    /// </summary>
    public interface IVIComponentInterface2
    {
        /// <summary>
        /// Creat a visual for the instrument
        /// </summary>
        /// <param name="parent">The parent window handle of the new visual</param>
        /// <returns>Visual that was created on success. NULL on failure.</returns>
        IntPtr CreateVisual(IntPtr parent);

        /// <summary>
        /// Obtain a HICON of the component's toolbar button bitmap.
        /// </summary>
        IntPtr GetButtonImage();

        /// <summary>
        /// Gets the component menu
        /// </summary>
        IntPtr GetInPlaceMenu();

        /// <summary>
        /// Gets the string associated with the menu id.
        /// </summary>
        string GetMenuString(uint id);

        /// <summary>
        /// Gets the flags associated with the menu id (checked, enabled, greyed).
        /// </summary>
        uint GetMenuFlags(uint id);

        /// <summary>
        /// Executes the command.
        /// </summary>
        void ExecuteCommand(uint id);

        /// <summary>
        /// Creates a new raw file.
        /// </summary>
        uint New();

        /// <summary>
        /// Opens a file having the format in the specified storage.
        /// </summary>
        uint Open(COMIStorage storage);

        /// <summary>
        /// Saves the file having the format to the specified storage.
        /// </summary>
        uint Save(COMIStorage storage);

        /// <summary>
        /// Indicates that the component's information has changed since
        /// the instrument was last saved, opened or created.
        /// </summary>
        bool IsModified();

        /// <summary>
        /// Indicates that the component's information is valid and may be saved.
        /// </summary>
        bool CanBeSaved();

        /// <summary>
        /// Allows component to do a pre-translation of a message.
        /// </summary>
        /// <param name="message">Windows message</param>
        bool CompPreTranslate(ref Message message);

        /// <summary>
        /// Next page of component to print.
        /// </summary>
        /// <param name="hdc">Device context of the printer</param>
        /// <param name="pRect">The print rect</param>
        /// <param name="pageNumber">The component's page number</param>
        void Print(IntPtr hdc, ref Rectangle pRect, int pageNumber);

        /// <summary>
        /// Number of pages for component to print.
        /// </summary>
        int PageCount();

        /// <summary>
        /// Indicates the component wants to print data
        /// </summary>
        bool CanBePrinted();
    }
}
