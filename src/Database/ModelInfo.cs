/*
 * Exposes each record's material string, which ReadOne fills from the "material" field.
 */
namespace Database
{
    public partial class ModelInfo
    {
        private string m_material = string.Empty;

        public string material
        {
            get
            {
                return m_material;
            }
        }
    }
}
