/*
 * Holds one car model's id, its make's id, its name and an active flag.
 */
namespace CAN_Master.Models
{
    public class AddCarModelDTO
    {
        public int CarModelId { get; set; }
        public int CarMakeId { get; set; }
        public string Model { get; set; }
        public bool isActive { get; set; }
    }
}
