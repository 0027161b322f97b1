/*
 * Describes one instruction-set entry keyed by a two-digit hex opcode. It holds the mnemonic,
 * operands, byte length, cycle count, one-character columns for the C, OV and AC flags, and free
 * text for description, operation and example, with a database-generated identity.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QuadeTia.Explorer8051.Domain.BOs.Entities
{
    public class Instruction
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public virtual int Id { get; set; }

        [Required]
        [StringLength(20)]
        public virtual string Mnemonic { get; set; }

        [Required]
        [StringLength(50)]
        public virtual string Operands { get; set; }

        [Required]
        [StringLength(2)]
        public virtual string HexCode { get; set; }

        public virtual int NBytes { get; set; }

        public virtual int Cycles { get; set; }

        /// <summary>
        /// Each flag column holds at most one character.
        /// </summary>
        [StringLength(1)]
        public virtual string CFlag { get; set; }

        [StringLength(1)]
        public virtual string OVFlag { get; set; }

        [StringLength(1)]
        public virtual string ACFlag { get; set; }

        [StringLength(20)]
        public virtual string InstructionType { get; set; }

        [StringLength(20)]
        public virtual string FunctionType { get; set; }

        public virtual string Description { get; set; }

        public virtual string Operation { get; set; }

        public virtual string Example { get; set; }
    }
}
