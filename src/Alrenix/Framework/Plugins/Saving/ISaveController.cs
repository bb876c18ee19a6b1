namespace Alrenix.Framework.Saving
{
    public interface ISaveController
    {
        void Save<T>(T param, string identifier);
        void SaveArray<T>(T[] param, string identifier);
        void Save2DArray<T>(T[,] param, string identifier);
        void Save3DArray<T>(T[,,] param, string identifier);

        T Load<T>(string identifier);
        T[] LoadArray<T>(string identifier);
        T[,] Load2DArray<T>(string identifier);
        T[,,] Load3DArray<T>(string identifier);
        object LoadObject(string identifier);

        void Delete(string identifier);
        void DeleteAll();
        bool Exists(string identifier);
    }
}
