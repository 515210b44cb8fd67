/*
 * Picks a food-cost strategy for each animal. PetAnimals maps an AnimalType to a Cat or Dog
 * implementation of IFoodCost and delegates GetFoodCost to it, giving 10.0 for a cat and 5.0 for a
 * dog.
 */
namespace SampleProj
{
    public enum AnimalType
    {
        Cat,
        Dog
    }

    public class PetAnimals
    {
        IFoodCost _foodCost;
        public PetAnimals(AnimalType animalType)
        {
            switch (animalType)
            {
                case AnimalType.Cat:
                    _foodCost = new Cat();
                    break;
                case AnimalType.Dog:
                    _foodCost = new Dog();
                    break;
                // An out-of-range value such as (AnimalType)2 leaves _foodCost null, so a later
                // GetFoodCost call throws NullReferenceException.
                default:
                    break;
            }
        }

        public decimal GetFoodCost()
        {
            return this._foodCost.GetFoodCost();
        }
    }

    interface IFoodCost
    {
        decimal GetFoodCost();
    }

    public class Dog : IFoodCost
    {
        public decimal GetFoodCost()
        {
            return 5.0m;
        }
    }

    public class Cat : IFoodCost
    {
        public decimal GetFoodCost()
        {
            return 10.0m;
        }
    }
}
