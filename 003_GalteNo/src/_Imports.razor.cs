namespace GalteNo {
    
    
    /// <summary>
    /// Generated class; its Execute method has an empty body.
    /// </summary>
    public class _Imports {

        /// <summary>
        /// Executes the component.
        /// </summary>
        protected void Execute() {
        }
    }
}
