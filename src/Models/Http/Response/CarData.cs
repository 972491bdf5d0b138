/*
 * Describes a vehicle by make, model, year, registration, engine type, gearbox and wheel drive,
 * with each lookup held as an id-and-name object. BodyType and LightType have the same id-and-name
 * shape, but CarData does not use them.
 */
namespace CAN_Master.Models
{
    public class CarData
    {
        public CarMake CarMake { get; set; }
        public CarModel CarModel { get; set; }
        /// <summary>
        /// Nullable, so a car can be described without a year.
        /// </summary>
        public int? Year { get; set; }
        public string Registration { get; set; }
        public EngineType EngineType { get; set; }
        public GearBox GearBox { get; set; }
        public WheelDrive WheelDrive { get; set; }
    }

    public class CarMake
    {
        /// <summary>
        /// CarMake and CarModel use lower-case property names, unlike the Id/Name lookups below.
        /// </summary>
        public int id { get; set; }
        public string make { get; set; }
    }

    public class CarModel
    {
        public int id { get; set; }
        public string model { get; set; }
    }

    public class EngineType
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class GearBox
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class WheelDrive
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class BodyType
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class LightType
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
