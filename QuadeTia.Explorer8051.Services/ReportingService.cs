/*
 * Builds HTML page strings for display: a blank page with a circuit background image, and a page
 * that shows one instruction's details in a three-row table. Both pages get the background image
 * path from the resource path repository on each call and place it in the body's background
 * attribute. Dispose passes disposal on to that repository, so the service treats the injected
 * instance as its own.
 */
using QuadeTia.Explorer8051.Domain.BOs.Entities;
using QuadeTia.Explorer8051.Domain.DataAccess;
using QuadeTia.Explorer8051.Domain.Services;

namespace QuadeTia.Explorer8051.Services
{
    /// <summary>
    /// Takes care of the HTML reporting
    /// </summary>
    public class ReportingService : IReportingService
    {
        /// <summary>
        /// The resource path repository
        /// </summary>
        private readonly IResourcePathRepository _resourcePathRepository;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportingService"/> class.
        /// </summary>
        /// <param name="resourcePathRepository">The resource path repository.</param>
        public ReportingService(IResourcePathRepository resourcePathRepository)
        {
            // The constructor does no null check, so a null repository only fails later, when a
            // page is generated or the service is disposed.
            _resourcePathRepository = resourcePathRepository;
        }

        /// <summary>
        /// Generates the empty document with circuit background.
        /// </summary>
        /// <returns></returns>
        public string GenerateEmptyDocumentWithCircuitBackground()
        {
            // The repository's path is inserted verbatim between the attribute quotes, so whatever
            // form it returns is exactly what the HTML renderer receives.
            string documentContent = "<html><head></head>" + "<body background=\"" + _resourcePathRepository.GetCircuitBackgroundImagePath() + "\">" +
                                     "</body></html>";
            return documentContent;
        }

        /// <summary>
        /// Generates the html description of an instruction
        /// </summary>
        /// <param name="instruction"></param>
        /// <returns></returns>
        public string GenerateInstructionDescription(Instruction instruction)
        {
            // Opens the document and a bordered table set to 100% width and height, which the rows
            // added next fill.
            string instructionDescription = "<html><head></head>" + "<body background=\"" + _resourcePathRepository.GetCircuitBackgroundImagePath() +
                                            "\"><table border=\"1\" cellpadding=\"2\" cellspacing=\"2\" style=\"border-collapse: collapse\" " +
                                            "bordercolor=\"#111111\" width=\"100%\" height=\"100%\">";
            // Adds three rows: the instruction type (centred and underlined) with function and
            // description, then example, then operation. Field values are concatenated as-is, so
            // markup inside them is rendered, and a null field becomes empty text. A null
            // instruction throws NullReferenceException here.
            instructionDescription = instructionDescription + "\r\n             <tr>\r\n        <td width=\"100%\" height=\"1\">\r\n        <font face=\"Verdana\" " +
                                     "color=\"#800080\" style=\"font-size: 9pt\">\r\n                  <div align=center><u>" + instruction.InstructionType +
                                     "</u></div></font>\r\n       <p>\r\n          <font face=\"Verdana\" color=\"#000080\" style=\"font-size: 9pt\">\r\n                   " +
                                     "<b>Function:</b>" + instruction.FunctionType + "<p><b>Description:</b> " + instruction.Description + "\r\n            <br />\r\n        </font>\r\n" +
                                     "            <font face=\"Verdana\" style=\"font-size: 9pt\">&nbsp;</font></td>\r\n    </tr>\r\n    <tr>\r\n        <td width=\"100%\" " +
                                     "height=\"17\">\r\n             <p>\r\n        <font face=\"Verdana\" color=\"#000080\" style=\"font-size: 9pt\">\r\n\r\n               <br /> <b>Example:</b>\r\n                 " +
                                     instruction.Example + "\r\n                </font>\r\n              </p>\r\n            </td>\r\n    </tr>\r\n    " +
                                     "<tr>\r\n          <td width=\"100%\" height=\"17\">\r\n          <p>\r\n          <font face=\"Verdana\" color=\"#000080\" style=\"font-size: 9pt\">\r\n" +
                                     "          <br />\r\n          <b> Operation:</b>\r\n           " + instruction.Operation + "\r\n           </font>\r\n             </p>\r\n             </td>\r\n    </tr>";
            // Closes the table, body and html elements opened before the rows were added.
            instructionDescription = instructionDescription + "</table></body></html>";
            return instructionDescription;
        }

        #region "IDispose"
        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Disposes the repository received in the constructor, which also affects any other
            // holder of that same instance.
            _resourcePathRepository.Dispose();
        }
        #endregion


    }
}
