// Stand-in for the maker's KM_Factory library (no registry serves it): an exception that keeps
// the level and the id that the program gives each error.
namespace KM_Factory.Exception
{
    public class ExceptionInformation : System.Exception
    {
        public ExceptionInformation(int level, string id, string message)
            : base(message)
        {
            this.Level = level;
            this.Id = id;
        }

        public ExceptionInformation(int level, string id, string message, System.Exception inner)
            : base(message, inner)
        {
            this.Level = level;
            this.Id = id;
        }

        public int Level { get; private set; }

        public string Id { get; private set; }
    }
}
