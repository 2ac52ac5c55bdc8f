namespace Geometry
{
    public class Shape
    {
        protected string label;

        public Shape(string label)
        {
            this.label = label;
        }

        public Shape(string label, int layer)
        {
            this.label = label;
        }
    }

    public class Circle : Shape
    {
        private int m_radius;
        private double weight;

        public string Color { get; set; }
    }
}
