/*
 * Pairs a name with two settable ImageButtonViewModel states, a default one and one for task
 * cancellation.
 */
namespace Disassembler.AppComponent.ViewModels.DTOs
{
    using Disassembler.AppComponent.ViewModels.UserControlViewModels;

    public class StatefulImageButton
    {
        public string Name { get; set; }

        public ImageButtonViewModel DefaultState { get; set; }

        public ImageButtonViewModel TaskCancelState { get; set; }
    }
}
