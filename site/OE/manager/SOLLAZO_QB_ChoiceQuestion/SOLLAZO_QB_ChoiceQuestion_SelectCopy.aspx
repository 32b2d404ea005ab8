<%@ Page Language="C#" AutoEventWireup="true" Inherits="OE_manager_SOLLAZO_QB_ChoiceQuestion_SOLLAZO_QB_ChoiceQuestion_SelectCopy" %>
