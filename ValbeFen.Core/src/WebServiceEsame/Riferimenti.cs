namespace ValbeFen.WebServiceEsame {
}
