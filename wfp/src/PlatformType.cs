namespace wfp
{
    public enum PlatformType
    {
        TaoBao,
        JD
    }
}
